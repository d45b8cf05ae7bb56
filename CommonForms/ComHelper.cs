using System;
using Microsoft.Win32;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Marks a COM control as safe for scripting and initialization, through its class's
    /// implemented categories in the registry.
    /// </summary>
    public static class ComHelper
    {
        private const string SafeForScripting = "{7DD95801-9882-11CF-9FA9-00AA006C42C4}";
        private const string SafeForInitializing = "{7DD95802-9882-11CF-9FA9-00AA006C42C4}";

        /// <summary>
        /// Adds the two categories to the class of the type.
        /// </summary>
        public static void RegisterSafeForScripting(Type t)
        {
            using (RegistryKey categories = Registry.ClassesRoot.CreateSubKey(CategoriesKey(t)))
            {
                categories.CreateSubKey(SafeForScripting).Close();
                categories.CreateSubKey(SafeForInitializing).Close();
            }
        }

        /// <summary>
        /// Removes the two categories from the class of the type.
        /// </summary>
        public static void UnregisterSafeForScripting(Type t)
        {
            using (RegistryKey categories = Registry.ClassesRoot.OpenSubKey(CategoriesKey(t), true))
            {
                if (categories == null)
                    return;
                categories.DeleteSubKey(SafeForScripting, false);
                categories.DeleteSubKey(SafeForInitializing, false);
            }
        }

        private static string CategoriesKey(Type t)
        {
            return @"CLSID\{" + t.GUID.ToString().ToUpperInvariant() + @"}\Implemented Categories";
        }
    }
}
