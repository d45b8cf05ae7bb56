/*
 * Supplies the user-interface pieces and maintenance reports for one sample manager instrument. It
 * creates the compatibility startup manager. It builds the top form, the schematic form and a
 * second schematic form once each under a lock, and hooks their toolbar and click handlers. It
 * also reports the node name, image, extra forms and a new control panel. The maintenance members
 * query the instrument on every call: LogResult restores startup settings to decide whether to log
 * seal results, and DiagnosticData and DetailXml fetch and parse diagnostic data.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Crownwood.DotNetMagic.Common;
using Talrelor.ACQUITY.Remote;


namespace Talrelor.ACQUITY
{
    public class SMDIFormManager : CoreSMFormManager, IMaintenanceReport      
    {
       
        public override void InitializeCompatibility(string instId)
        {
            // Each call replaces compat with a new SMDIFormManagerCompatibility for the given id.
            compat = new SMDIFormManagerCompatibility(instId);
        }


        public override void LoadForms()
        {
            iParentForm = parentForm as IParentForm;

            // Each form is created under syncObject only when its field is null, so repeated or
            // concurrent calls build each form once and then reuse it.
            lock (syncObject)
            {
                if (sampleManagerTopForm == null)
                {
                    SampleManagerDITopForm frm = new SampleManagerDITopForm(iRemoteSM);
                    sampleManagerTopForm = frm;
                    frm.MdiParent = parentForm;
                    frm.Dock = DockStyle.Fill;
                    frm.toolbar.ToolButtonClick += showSystem;
                    frm.InitializeConsoleForm(); // call it after apply attached event hanlder to toolbar
                }

                if (smSchematicForm == null)
                {
                    // The schematic form receives the top form cast to SampleManagerDITopForm, so
                    // the top form must already exist and be of that type. The block above ensures
                    // this when the method itself created the top form.
                    SMDISchematicForm frm = new SMDISchematicForm((SampleManagerDITopForm)sampleManagerTopForm, iRemoteSM);
                    smSchematicForm = frm;
                    frm.MdiParent = parentForm;
                    frm.Dock = DockStyle.Fill;
                    frm.toolbar.ToolButtonClick += showSystem;
                    frm.VistaPump.Click +=showPage;
                }

                if (smSchematicForm2 == null) // it will only called in A20.
                {
                    SMSchematicFormRTheta frm = new SMSchematicFormRTheta((ConsoleForm)sampleManagerTopForm, iRemoteSM);
                    smSchematicForm2 = frm;
                    frm.MdiParent = parentForm;
                    frm.Dock = DockStyle.Fill;
                    frm.toolbar.ToolButtonClick += showSystem;
                }
            }
        }

        public override string TopFormNodeName
        {
            get
            {
                // The long name formats the resource string with the serial number as its first
                // argument.
                if (useLongName) 
                    return string.Format(Resources.GetString("Navigator_SampleManagerDILongName"), serialNumber);
                else
                    return Resources.GetString("SM_SAMPMANDI");
            }
        }


        public override InstrumentImage Image
        {
            get
            {
                if (instrumentImage == null)
                    instrumentImage = new SMDIInstrumentImage(iRemoteSM.Name);

                return instrumentImage;
            }
        }

        /// <summary>
        /// It is a array list that contains forms name that are installed with SM.
        /// 1. SampleOrganizer
        /// 2. ColumnHeater
        /// </summary>
        public override string[] AdditionalForms
        {
            get
            {
                // Adds the organizer form when the unit has an elevator, and the heater form when
                // it has a column heater, each only if its form name is non-empty. With neither,
                // it returns an empty array, not null.
                System.Collections.ArrayList formlist = new System.Collections.ArrayList();

                if (iRemoteSM.HasElevator && !string.IsNullOrEmpty(CompanyBrand.SampleOrganizer))
                    formlist.Add(CompanyBrand.SampleOrganizer);

                if (iRemoteSM.HasColumnHeater && !string.IsNullOrEmpty(CompanyBrand.ColHeater))
                    formlist.Add(CompanyBrand.ColHeater);

                return (string[])formlist.ToArray(typeof(string));
            }
        }

        public override UserControl ControlPanel
        {
            get
            {
                // Every access builds and connects a new panel, so each caller gets a fresh
                // instance.
                A30SMControlPanel ctrlPanel = new A30SMControlPanel(instrumentId);
                ctrlPanel.ConnectToServer(ConsoleArguments);
                ctrlPanel.UseLongName = useLongName;
                ctrlPanel.RoundedCorners = true;
                return ctrlPanel;
            }
        }

        #region IMaintenanceReport Members

        /// <summary>
        /// Unlike the compatibility version, the seal flag here comes from a new
        /// SMRemoteStartupSettings for this instrument and isAMT, read after its Restore call, not
        /// from in-memory parameters. The comma rule for the function name is the same.
        /// </summary>
        public override bool LogResult(bool isAMT, string functionName, string instrumentName, string context)
        {
            bool retcode = true;

            if (instrumentName == null || instrumentName.Length == 0)
                instrumentName = iRemoteSM.Name;

            string funcName = "";
            int pos = functionName.IndexOf(',');
            if (pos > 0)
            {
                funcName = functionName.Substring(0, pos);
            }

            LogWriter lw = null;
            string xmlString;
            SMRemoteStartupSettings Settings = new SMRemoteStartupSettings(InstrumentId, isAMT); 
            Settings.Restore();   
            if (Settings.Parameters.characterizeSeal)
            {                
                xmlString = "";

                if (iRemoteSM.GetCalibrateSealResults(out xmlString))
                {
                    if (lw == null)
                        lw = new LogWriter(context);

                    lw.Diagnostic(funcName, instrumentName, xmlString);
                }
                else
                    retcode = false;
            }

            return retcode;
        }

        public string DetailXml
        {
            get
            {
                string detailXml = null;

                // Each read of DetailXml triggers a fresh query through DiagnosticData and returns
                // null when no data is available.
                SMDIDiagnosticData data = DiagnosticData as SMDIDiagnosticData;

                if (data != null)
                    return detailXml = data.GetXml();

                return detailXml;
            }
        }

        public object DiagnosticData
        {
            get
            {
                SMDIDiagnosticData data = null;

                string xmlString = string.Empty;

                // Returns null when the instrument call fails or yields an empty string. Otherwise
                // it returns a new object parsed from that XML, created on every access.
                if (iRemoteSM.GetDiagnosticData(out xmlString) && !string.IsNullOrEmpty(xmlString))
                {
                    data = new SMDIDiagnosticData(iRemoteSM);
                    data.Parse(xmlString);
                }
                else
                {
                    data = null;                    
                }

                return data;
            }
        }
        #endregion
    }
}
