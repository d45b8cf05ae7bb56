using System;
using System.Collections.Generic;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The remote system that the start publishes: the remote objects of the system file's modules.
    /// </summary>
    public class InstrumentSystem : IRemote, IRemoteSystem
    {
        /// <summary>
        /// The order of addition is the order of RemoteInterfaces and of the configuration XML, and
        /// it decides which module a search finds first.
        /// </summary>
        private List<IInstrumentBase> remotes = new List<IInstrumentBase>();

        public void Add(IInstrumentBase remote)
        {
            remotes.Add(remote);
        }

        public IInstrumentBase[] RemoteInterfaces
        {
            // A copy, so changing the array leaves the list as it is.
            get { return remotes.ToArray(); }
        }

        public IInstrumentBase GetRemoteInterface(string name)
        {
            // The first module with exactly this name, compared case-sensitively; null when there
            // is none.
            return remotes.Find(remote => remote.Name == name);
        }

        public IInstrumentBase GetControlPanelRemoteInterface(string configID)
        {
            // Matches the name or the type; the first module in order of addition wins, so a type
            // match can come before a later exact name match.
            return remotes.Find(remote => remote.Name == configID || remote.InstrumentType == configID);
        }

        public IRemoteSystem RemoteSystem
        {
            get { return this; }
        }

        public string SystemConfigXml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("SystemConfiguration");
                // The system's name, as GetContext gives it.
                root.SetAttribute("name", GetContext());
                doc.AppendChild(root);
                foreach (IInstrumentBase remote in remotes)
                {
                    XmlElement instrument = doc.CreateElement("Instrument");
                    instrument.AppendChild(doc.CreateElement("Name")).InnerText = remote.Name;
                    instrument.AppendChild(doc.CreateElement("InstrumentType")).InnerText = remote.InstrumentType;
                    instrument.AppendChild(doc.CreateElement("SerialNumber")).InnerText = remote.SerialNumber;
                    root.AppendChild(instrument);
                }
                return doc.OuterXml;
            }
        }

        public string InstrumentList
        {
            // The same document as SystemConfigXml, built anew on each read.
            get { return SystemConfigXml; }
        }

        public IInstrumentBase Pump(int index)
        {
            // A pump is any module whose type contains "Pump" in any case. The index counts only
            // the pumps, in order of addition; an index out of range gives null.
            List<IInstrumentBase> pumps = remotes.FindAll(remote => remote.InstrumentType != null &&
                remote.InstrumentType.IndexOf("Pump", StringComparison.OrdinalIgnoreCase) >= 0);
            return index >= 0 && index < pumps.Count ? pumps[index] : null;
        }

        public IInstrumentBase[] SimilarModules(SystemRole role)
        {
            return remotes.FindAll(remote => remote.Role == role).ToArray();
        }

        public bool HasInstrument(string instrumentType)
        {
            // A null or empty type gives false without searching.
            return !string.IsNullOrEmpty(instrumentType) && remotes.Exists(remote => remote.InstrumentType == instrumentType);
        }

        public bool IsInteractive { get; private set; }

        public bool IsExclusive
        {
            // True while any module is exclusive, whatever IsInteractive says.
            get { return remotes.Exists(remote => remote.IsExclusive); }
        }

        public void RequestInteractive()
        {
            foreach (IInstrumentBase remote in remotes)
            {
                sbyte granted;
                remote.RequestExclusive(out granted);
            }
            IsInteractive = true;
        }

        public void ReleaseInteractive()
        {
            foreach (IInstrumentBase remote in remotes)
                remote.ReleaseExclusive();
            IsInteractive = false;
        }

        public string GetContext()
        {
            // "System" when no system name is set. This is also the name in the configuration XML
            // and the log context.
            return AcquitySettings.SystemName ?? "System";
        }
    }
}
