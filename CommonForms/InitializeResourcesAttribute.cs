using System;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Marks an assembly's Resources class, whose string table is loaded on first use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeResourcesAttribute : Attribute
    {
    }
}
