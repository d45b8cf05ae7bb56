using System;
using System.IO;
using System.Reflection;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Finds the console's assemblies by their simple names.
    /// </summary>
    public static class I145_AcquitySettings
    {
        /// <summary>
        /// The assembly of this simple name: the one loaded in the process, else loaded now;
        /// null when there is none.
        /// </summary>
        public static Assembly LoadWithPartialName(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GetName().Name == name)
                    return assembly;
            try
            {
                return Assembly.Load(name);
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
