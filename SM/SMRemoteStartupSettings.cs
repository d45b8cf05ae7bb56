/*
 * Keeps one sample manager's startup settings in sp, next to dp, a second instance that this class
 * only reads and uses as the defaults. Set and ToString move sp through its string form, and
 * SetDefaults copies dp into sp the same way. Restore and Store each open the shared settings file
 * while an AcquitySettingsLock is held. Each of seven named fields is read into sp or written from
 * sp, and both return sp's string form afterwards.
 */
using System.Xml;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Sample manager startup settings, kept in AcquitySettings.XML under the instrument's id.
    /// </summary>
    public class SMRemoteStartupSettings : SysStartupSettings2
    {
        private string configName;
        private SMStartupParameters sp = new SMStartupParameters();
        /// <summary>
        /// Never written here, so it keeps the values a new SMStartupParameters starts with.
        /// </summary>
        private SMStartupParameters dp = new SMStartupParameters();

        /// <summary>
        /// Sample manager startup settings constructor.
        /// </summary>
        /// <param name="_id">Configuration identifier.</param>
        /// <param name="_isAMT">Created by AMT</param>
        public SMRemoteStartupSettings(string _id, bool _isAMT) : base(_isAMT, false)
        {
            configName = _id;
        }

        /// <summary>
        /// Sample manager startup settings constructor.
        /// </summary>
        /// <param name="_id">Configuration identifier.</param>
        /// <param name="_isAMT">Created by AMT</param>
        /// <param name="_xml">Data</param>
        public SMRemoteStartupSettings(string _id, bool _isAMT, string _xml) : base(_isAMT, false)
        {
            configName = _id;
            Set(_xml);
        }

        /// <summary>
        /// Startup settings.
        /// </summary>
        public SMStartupParameters Parameters
        {
            get { return sp; }
        }

        public override void SetDefaults()
        {
            // Copies through the string form instead of replacing sp, so a reference taken from
            // Parameters still sees the defaults.
            sp.Set(dp.ToString());
        }

        public override void SetNanoDefaults()
        {
            // Nano defaults are the same as the normal ones.
            SetDefaults();
        }

        public override void Set(string xml)
        {
            sp.Set(xml);
        }

        public override string ConfigName
        {
            get { return configName; }
        }

        public override string ToString()
        {
            return sp.ToString();
        }

        public override string Restore()
        {
            XmlDocument doc;
            // The file is loaded, and for Store also saved, while the lock object lives. It is
            // disposed when the block ends, including on an exception.
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                doc = new XmlDocument();
                // If loading fails, the exception reaches the caller before any field of sp has
                // changed.
                doc.Load(AcquitySettings.SettingsFilePath);

                // Each field is read by its name and is passed the matching value from dp. A
                // helper that throws part way leaves the earlier fields already updated.
                sp.washSolvent = GetBoolean(doc, SMStartupParameters.washSolventName, dp.washSolvent);
                sp.washTime = GetFloat(doc, SMStartupParameters.washTimeName, dp.washTime);
                sp.purgeSolvent = GetBoolean(doc, SMStartupParameters.purgeSolventName, dp.purgeSolvent);
                sp.purgeCycles = GetInt(doc, SMStartupParameters.purgeCyclesName, dp.purgeCycles);
                sp.characterizeSeal = GetBoolean(doc, SMStartupParameters.characterizeSealName, dp.characterizeSeal);
                sp.sampleTemperature = GetFloat(doc, SMStartupParameters.sampleTemperatureName, dp.sampleTemperature);
                sp.columnTemperature = GetFloat(doc, SMStartupParameters.columnTemperatureName, dp.columnTemperature);
            }
            return sp.ToString();
        }

        public override string Store()
        {
            XmlDocument doc;
            using (AcquitySettingsLock l = new AcquitySettingsLock())
            {
                doc = new XmlDocument();
                doc.Load(AcquitySettings.SettingsFilePath);

                StoreBoolean(doc, SMStartupParameters.washSolventName, sp.washSolvent);
                // Floats go out with SMStartupParameters.precision. Purge cycles are written as an
                // integer.
                StoreFloat(doc, SMStartupParameters.washTimeName, sp.washTime, SMStartupParameters.precision);
                StoreBoolean(doc, SMStartupParameters.purgeSolventName, sp.purgeSolvent);
                StoreInt(doc, SMStartupParameters.purgeCyclesName, sp.purgeCycles);
                StoreBoolean(doc, SMStartupParameters.characterizeSealName, sp.characterizeSeal);
                StoreFloat(doc, SMStartupParameters.sampleTemperatureName, sp.sampleTemperature, SMStartupParameters.precision);
                StoreFloat(doc, SMStartupParameters.columnTemperatureName, sp.columnTemperature, SMStartupParameters.precision);

                // Saving while still inside the lock means the whole load, change and save happens
                // under one lock.
                doc.Save(AcquitySettings.SettingsFilePath);
            }
            return sp.ToString();
        }
    }
}
