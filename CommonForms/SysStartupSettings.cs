using Microsoft.Win32;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base of the instruments' startup settings that are kept in the registry: each class
    /// restores and stores its parameters under its own key, with the registry helpers below.
    /// </summary>
    public abstract class SysStartupSettings
    {
        /// <summary>
        /// Sets the parameters to their defaults.
        /// </summary>
        public abstract void SetDefaults();

        /// <summary>
        /// Sets the parameters to their defaults for a nano system.
        /// </summary>
        public abstract void SetNanoDefaults();

        /// <summary>
        /// Sets the parameters from their XML document.
        /// </summary>
        public abstract void Set(string xml);

        /// <summary>
        /// Reads the parameters from the registry.
        /// </summary>
        public abstract void Restore();

        /// <summary>
        /// Writes the parameters to the registry.
        /// </summary>
        public abstract void Store();

        /// <summary>
        /// The configuration the settings belong to.
        /// </summary>
        public abstract string ConfigName { get; }

        /// <summary>
        /// A boolean value of a key ("true"/"false"); the default, written to the key, when absent.
        /// </summary>
        public static bool GetBoolean(RegistryKey key, string name, bool defaultValue)
        {
            return SysStartupSettings2.GetBoolean(key, name, defaultValue);
        }

        /// <summary>
        /// A number value of a key; the default, written to the key, when absent.
        /// </summary>
        public static float GetFloat(RegistryKey key, string name, float defaultValue)
        {
            return SysStartupSettings2.GetFloat(key, name, defaultValue);
        }

        /// <summary>
        /// A whole number value of a key; the default, written to the key, when absent.
        /// </summary>
        public static int GetInt(RegistryKey key, string name, int defaultValue)
        {
            return SysStartupSettings2.GetInt(key, name, defaultValue);
        }

        /// <summary>
        /// Writes a boolean value ("true"/"false").
        /// </summary>
        public static void SetBoolean(RegistryKey key, string name, bool value)
        {
            SysStartupSettings2.SetBoolean(key, name, value);
        }

        /// <summary>
        /// Writes a number value.
        /// </summary>
        public static void SetFloat(RegistryKey key, string name, float value)
        {
            SysStartupSettings2.SetFloat(key, name, value);
        }

        /// <summary>
        /// Writes a whole number value.
        /// </summary>
        public static void SetInt(RegistryKey key, string name, int value)
        {
            SysStartupSettings2.SetInt(key, name, value);
        }
    }
}
