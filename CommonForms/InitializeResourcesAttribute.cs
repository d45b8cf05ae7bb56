using System;
using System.Reflection;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Marks an assembly's Resources class, whose string table is loaded on first use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeResourcesAttribute : Attribute
    {
        /// <summary>
        /// Calls Initialize(assembly) of each class of the assembly that is marked, so that its
        /// string table and ICS resources are loaded before the assembly's classes read them.
        /// </summary>
        public static void InitializeAssembly(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                MethodInfo initialize = type.GetMethod("Initialize", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly,
                    null, new Type[] { typeof(Assembly) }, null);
                if (initialize != null && type.IsDefined(typeof(InitializeResourcesAttribute), false))
                    initialize.Invoke(null, new object[] { assembly });
            }
        }
    }
}
