using Microsoft.Win32;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base of an instrument's startup settings for one configuration, kept in the registry:
    /// defaults, the settings document, and Restore/Store of the registry values.
    /// </summary>
    public abstract class SysStartupSettings
    {
        /// <summary>
        /// Sets the settings to their defaults.
        /// </summary>
        public abstract void SetDefaults();

        /// <summary>
        /// Sets the settings to their defaults for a nano-flow system.
        /// </summary>
        public abstract void SetNanoDefaults();

        /// <summary>
        /// Sets the settings from their XML document.
        /// </summary>
        public abstract void Set(string xml);

        /// <summary>
        /// Reads the settings from the registry.
        /// </summary>
        public abstract void Restore();

        /// <summary>
        /// Writes the settings to the registry.
        /// </summary>
        public abstract void Store();

        /// <summary>
        /// The configuration the settings belong to.
        /// </summary>
        public abstract string ConfigName { get; }

        /// <summary>
        /// A registry value "true"/"false"; an absent value is written with the default, which is
        /// returned.
        /// </summary>
        public static bool GetBoolean(RegistryKey key, string name, bool defaultValue)
        {
            return I150_SysStartupSettings2.GetBoolean(key, name, defaultValue);
        }

        /// <summary>
        /// Writes a registry value "true"/"false".
        /// </summary>
        public static void SetBoolean(RegistryKey key, string name, bool sw)
        {
            I150_SysStartupSettings2.SetBoolean(key, name, sw);
        }
    }
}
