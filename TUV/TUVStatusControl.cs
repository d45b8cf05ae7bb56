/*
 * Shows live status for one remote detector as a WinForms panel, driven by a RealtimeThread that
 * raises two events. The fetch handler reads the remote's online flag and status XML string. The
 * display handler parses that XML and updates the lamp, channel A, optional channel B and shutter
 * labels. The isOffline flag is written by the fetch handler and read by the display handler. The
 * last parsed XML root is kept for the lamp-hours warning. Clicking a wavelength label opens a
 * ParameterForm and sends the chosen value to the instrument. Only the constructors that take a
 * remote create the realtime thread.
 */
namespace Talrelor.ACQUITY
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;
    using Talrelor.ACQUITY.Remote;
    using Talrelor.Console.CommonForms;
    using Talrelor.Console.PlotControl;
    using Talrelor.Console.Utilities;
    

    public class TUVStatusControl : StatusControl, IStatusControl
    {
        /// <summary>
        /// Created only in setupStatusControl, after the labels exist. Its two events split each
        /// update into fetching status and displaying it.
        /// </summary>
        private RealtimeThread realtimeThread;
        private ConsoleLabel label2;
        private ConsoleLabel channelALabel;
        private ConsoleLabel channelAAbsorbance;
        private ConsoleLabel waveBoxA;
        private ConsoleLabel channelAAULabel;
        private ConsoleLabel channelAnmLabel;
        private ConsoleLabel channelBAbsorbance;
        private ConsoleLabel channelBAULabel;
        private ConsoleLabel waveBoxB;
        private ConsoleLabel channelBLabel;
        private ConsoleLabel channelBnmLabel;
        /// <summary>
        /// Written by the fetch handler and read by the next display call. It is true whenever
        /// there is no remote.
        /// </summary>
        private bool isOffline = false;
        private IRemoteTUV iRemoteTUV = null;
        /// <summary>
        /// Root of the last parsed status XML. It stays null until a non-null status has been
        /// displayed, and MaintenanceThresholdExceededText reads it.
        /// </summary>
        private XmlNode tuvRoot;
        /// <summary>
        /// Also read by both visibility helpers, which show the AU unit labels only while the lamp
        /// is on.
        /// </summary>
        private bool isLampOn = false;
        private bool isLampAvailable = false;
        private bool isLampError = false;
        private string lampStateText = "";
        private bool isDualMode = false;
        private ConsoleLabel shutterState;
        private ConsoleLabel shutterLabel;
        private IdentityInfo identityInfo = Identity.Info();
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Without a remote, no realtime thread is created, so the panel is never refreshed. The
        /// name label falls back to the resource text, and exceptions are logged instead of thrown.
        /// </summary>
        public TUVStatusControl()
        {
            try
            {
                InitializeComponent();
                AutoScaleMode = AutoScaleMode.Font;
                label2.Text = Resources.GetString("TUVName");
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        public TUVStatusControl(IRemoteTUV iRemote)
        {
            setupStatusControl(iRemote, false);
        }

        public TUVStatusControl(IRemoteTUV iRemote, bool longname)
        {
            setupStatusControl(iRemote, longname);
        }

        /// <summary>
        /// The labels must exist before label2 can take the product name and before the thread is
        /// created. That is why InitializeComponent runs first.
        /// </summary>
        private void setupStatusControl(IRemoteTUV iRemote, bool longname)
        {
            try
            {
                iRemoteTUV = iRemote;
                InitializeComponent();

                AutoScaleMode = AutoScaleMode.Font;
                
                if (iRemoteTUV != null)
                    label2.Text = iRemoteTUV.ProductName;

              
                realtimeThread = new RealtimeThread(this);
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);

            }
            catch (System.Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        /// <summary>
        /// Stops updates and unhooks both handlers before the controls are disposed. The empty
        /// catch also covers a null thread left by the parameterless constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                realtimeThread.EnableUpdates = false;
                realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
                realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
            }
            catch (Exception)
            {
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The object set here is what the display handler later receives. It stays null when there
        /// is no remote or the remote call throws.
        /// </summary>
        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            statusObject = null;

            try
            {
                if (iRemoteTUV != null)
                {
                    isOffline = !iRemoteTUV.IsOnLine;

                    statusObject = iRemoteTUV.TuvStatusXml;
                }
                else
                {
                    isOffline = true;
                }
            }
            catch (System.Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        private void realtimeThread_DisplayStatusDataEvent(object statusObject)
        {
            try
            {
                // 2011-08-16: Added because the statusObject seems to sometimes (every 10 min?) be null
                if (statusObject == null)
                    return;

                // The status must be an XML string. Any other type, or malformed XML, throws here
                // and is logged, which leaves every label as it was.
                string xmlString = (string)statusObject;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlString);
                tuvRoot = xmldoc.DocumentElement;

                bool isExclusive = false;

                if (iRemoteTUV != null)
                    isExclusive = iRemoteTUV.IsExclusive;

                // Exclusive is updated only while online, so an offline panel keeps its last
                // exclusive value.
                Offline = isOffline;
                if (!isOffline)
                    Exclusive = isExclusive;

                // The lamp counts as on only when the text equals the LampOn enumeration text. Any
                // text other than LampOn or LampOff sets isLampError. An error state is still
                // treated as off, so the absorbance label shows that text in error style.
                string lampStateText = tuvRoot["Lamp"].InnerText;
                isLampOn = (lampStateText == Resources.GetICSEnumeration("tLampState","LampOn_3"));
                bool isLampOff = !isLampOn;
                isLampError = ((lampStateText != Resources.GetICSEnumeration("tLampState","LampOn_3")) && (lampStateText != Resources.GetICSEnumeration("tLampState","LampOff_0")));
                isLampAvailable = !isOffline && !isExclusive && !isLampError;

                XmlNode ch0 = tuvRoot["ChannelA"];

                string filterText = tuvRoot["FilterPosition"].InnerText;
                // A shutter filter position hides absorbance and shows the shutter labels.
                // Initializing or calibrating sets hideAllFields, which overrides everything else.
                bool isShutter = (filterText == Resources.GetICSEnumeration("tFilterPosition","FilterPositionShutter_3"));
                bool systemInitOrCalibration = ((tuvRoot["State"].InnerText == Resources.GetICSEnumeration("tSystemState","SystemStateInitializing_0")) ||
                                                (tuvRoot["Function"].InnerText == Resources.GetICSEnumeration("tFunction","Fid_Calibrate_1004")));

                bool hideAllFields = false;

                if (systemInitOrCalibration)
                    hideAllFields = true;

                SetChannelAVisibility(!isShutter, hideAllFields);
                shutterLabel.Visible = (hideAllFields) ? false : isShutter;
                shutterState.Visible = (hideAllFields) ? false : isShutter;

                if (isLampOff)
                {
                    channelAAbsorbance.ConsoleFontStyle = FontStyleType.Error;
                    channelAAbsorbance.Text = lampStateText;
                }
                else
                {
                    channelAAbsorbance.ConsoleFontStyle = FontStyleType.Standard;
                    channelAAbsorbance.Text = ch0["Absorbance"].InnerText;
                }

                waveBoxA.Text = ch0["Wavelength"].InnerText;

                // ChannelB nodes are read only in dual mode, so single-mode status XML may omit
                // them.
                isDualMode = tuvRoot["DataMode"].InnerText == Resources.GetICSEnumeration("tDataStatus","DataDual_4");

                if (isDualMode)
                {
                    XmlNode ch1 = tuvRoot["ChannelB"];
                    channelBAULabel.Visible = (!isLampOff);

                    if (isLampOff)
                    {
                        channelBAbsorbance.ConsoleFontStyle = FontStyleType.Error;
                        channelBAbsorbance.Text = lampStateText;
                    }
                    else
                    {
                        channelBAbsorbance.ConsoleFontStyle = FontStyleType.Standard;
                        channelBAbsorbance.Text = ch1["Absorbance"].InnerText;
                    }

                    waveBoxB.Text = ch1["Wavelength"].InnerText;

                }

                // Called even when not in dual mode, so channel B fields are hidden again after a
                // switch back to single mode.
                SetChannelBVisibility(isDualMode, !isShutter, hideAllFields);
            }
            catch (System.Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        /// <summary>
        /// With hideAllFields set, every channel A field is hidden. Otherwise the channel,
        /// wavelength and nm labels are shown. Absorbance needs an open shutter, and the AU label
        /// also needs the lamp on. Example: shutter open and lamp off shows absorbance but hides
        /// AU.
        /// </summary>
        private void SetChannelAVisibility(bool shutterOpen, bool hideAllFields)
        {
             //!!! Single also hides when in INIT/Calibration (hideAllFields)
             channelALabel.Visible = !hideAllFields;

             channelAAbsorbance.Visible = (hideAllFields) ? false : shutterOpen;
             channelAAULabel.Visible = (!hideAllFields && isLampOn && shutterOpen);
             waveBoxA.Visible = !hideAllFields;
             channelAnmLabel.Visible = !hideAllFields;
        }

        /// <summary>
        /// Follows the same rules as channel A, with every field also gated by dual. With dual
        /// false, all channel B fields are hidden whatever the other flags are.
        /// </summary>
        private void SetChannelBVisibility(bool dual, bool shutterOpen, bool hideAllFields)
        {
             //!!! dual.Visible also hides when in INIT/Calibration (hideAllFields)
             channelBLabel.Visible = (hideAllFields) ? false : dual;

             channelBAbsorbance.Visible = (dual && ((hideAllFields) ? false : shutterOpen));
             channelBAULabel.Visible = (dual && (!hideAllFields && isLampOn && shutterOpen));
             waveBoxB.Visible = (hideAllFields) ? false : dual;
             channelBnmLabel.Visible = (hideAllFields) ? false : dual;
        }

        /// <summary>
        /// Wired to waveBoxA.Click. The dialog is pre-filled with the shown wavelength and limited
        /// to 190–700 with no decimals. On OK the text is converted with the invariant culture and
        /// sent for channel A through TUVGlobals.Compat. Without a remote the dialog still opens,
        /// but nothing is sent.
        /// </summary>
        private void SetWavelengthA(object sender, System.EventArgs e)
        {
            ParameterForm form = new ParameterForm(identityInfo, "HelpID_SetWavelength");


            if (iRemoteTUV != null)
                form.Text = iRemoteTUV.ProductName;
            else
                form.Text = Resources.GetString("TUVName");

            form.Instrument = Resources.GetString("SetWavelengthA_Instrument");
            form.Prompt = Resources.GetString("SetWavelengthA_Prompt");
            form.Units = Resources.GetString("SetWavelengthA_Units");
            form.DecimalPlaces = 0;
            form.Setting = waveBoxA.Text;
            form.SetRange(190.0f, 700.0f);
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (iRemoteTUV != null)
                    TUVGlobals.Compat(iRemoteTUV.Name).SetWavelength(Talrelor.ACQUITY.Remote.ServerLibEnum.TUVChannel.ChannelA, Convert.ToSingle(form.Setting, NumberFormatInfo.InvariantInfo));
                
            }
        }

        /// <summary>
        /// Same flow as SetWavelengthA, but for waveBoxB and channel B.
        /// </summary>
        private void SetWavelengthB(object sender, EventArgs e)
        {
            ParameterForm form = new ParameterForm(identityInfo, "HelpID_SetWavelength");


            if (iRemoteTUV != null)
                form.Text = iRemoteTUV.ProductName;
            else
                form.Text = Resources.GetString("TUVName");

            form.Instrument = Resources.GetString("SetWavelengthB_Instrument");
            form.Prompt = Resources.GetString("SetWavelengthB_Prompt");
            form.Units = Resources.GetString("SetWavelengthB_Units");
            form.DecimalPlaces = 0;
            form.Setting = waveBoxB.Text;
            form.SetRange(190.0F, 700.0F);
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (iRemoteTUV != null)
                    TUVGlobals.Compat(iRemoteTUV.Name).SetWavelength(Talrelor.ACQUITY.Remote.ServerLibEnum.TUVChannel.ChannelB, Convert.ToSingle(form.Setting, NumberFormatInfo.InvariantInfo));
                
            }
        }

        /// <summary>
        /// Returns the text after the first '#', or an empty string if there is none. For example
        /// "X#12#3" gives "12#3".
        /// </summary>
        private string getSerialNumberFromID(string inID)
        {
            int index = inID.IndexOf("#");
            if (index >= 0)
            {
                return inID.Substring(index + 1);
            }
            return string.Empty;
        }


        /// <summary>
        /// Creates the 13 labels and applies their fixed styles. Position and text come from the
        /// resource file through ApplyResources. Both wavelength labels get click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager ComponentResource = new ComponentResourceManager(typeof(TUVStatusControl));

            this.channelALabel = new ConsoleLabel();
            this.label2 = new ConsoleLabel();
            this.channelAAbsorbance = new ConsoleLabel();
            this.waveBoxA = new ConsoleLabel();
            this.channelAAULabel = new ConsoleLabel();
            this.channelAnmLabel = new ConsoleLabel();
            this.channelBAbsorbance = new ConsoleLabel();
            this.channelBAULabel = new ConsoleLabel();
            this.waveBoxB = new ConsoleLabel();
            this.channelBLabel = new ConsoleLabel();
            this.channelBnmLabel = new ConsoleLabel();
            this.shutterState = new ConsoleLabel();
            this.shutterLabel = new ConsoleLabel();
            ((System.ComponentModel.ISupportInitialize)(this.channelALabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAbsorbance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAULabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAnmLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAbsorbance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAULabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBnmLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // channelALabel
            // 
            this.channelALabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelALabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelALabel.ConsoleFontStyle = FontStyleType.Monospace;
            this.channelALabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.channelALabel.DecimalPlaces = -1;
            this.channelALabel.Exclusive = false;
            ComponentResource.ApplyResources(this.channelALabel, "channelALabel");
            this.channelALabel.ForeColor = System.Drawing.Color.SlateGray;
            this.channelALabel.Name = "channelALabel";
            this.channelALabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelALabel.Offline = false;
            this.channelALabel.WordWrap = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.label2.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.label2.ConsoleFontStyle = FontStyleType.Bold;
            this.label2.DecimalPlaces = -1;
            this.label2.Exclusive = false;
            ComponentResource.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.SlateGray;
            this.label2.Name = "label2";
            this.label2.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.label2.Offline = false;
            this.label2.WordWrap = false;
            // 
            // channelAAbsorbance
            // 
            this.channelAAbsorbance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelAAbsorbance.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelAAbsorbance.ConsoleFontStyle = FontStyleType.Standard;
            this.channelAAbsorbance.DecimalPlaces = 4;
            this.channelAAbsorbance.Exclusive = false;
            ComponentResource.ApplyResources(this.channelAAbsorbance, "channelAAbsorbance");
            this.channelAAbsorbance.ForeColor = System.Drawing.Color.Silver;
            this.channelAAbsorbance.Name = "channelAAbsorbance";
            this.channelAAbsorbance.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelAAbsorbance.Offline = true;
            this.channelAAbsorbance.Tag = "TUV";
            this.channelAAbsorbance.WordWrap = false;
            //
            // waveBoxA
            // 
            this.waveBoxA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.waveBoxA.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.waveBoxA.ConsoleFontStyle = FontStyleType.Button;
            this.waveBoxA.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.waveBoxA.DecimalPlaces = 0;
            this.waveBoxA.Exclusive = false;
            ComponentResource.ApplyResources(this.waveBoxA, "waveBoxA");
            this.waveBoxA.ForeColor = System.Drawing.Color.Silver;
            this.waveBoxA.Name = "waveBoxA";
            this.waveBoxA.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.waveBoxA.Offline = true;
            this.waveBoxA.Tag = "TUV";
            this.waveBoxA.WordWrap = false;
            this.waveBoxA.Click += new System.EventHandler(SetWavelengthA);
            //
            // channelAAULabel
            // 
            this.channelAAULabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelAAULabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelAAULabel.ConsoleFontStyle = FontStyleType.Italic;
            this.channelAAULabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.channelAAULabel.DecimalPlaces = -1;
            this.channelAAULabel.Exclusive = false;
            ComponentResource.ApplyResources(this.channelAAULabel, "channelAAULabel");
            this.channelAAULabel.ForeColor = System.Drawing.Color.SlateGray;
            this.channelAAULabel.Name = "channelAAULabel";
            this.channelAAULabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelAAULabel.Offline = false;
            this.channelAAULabel.WordWrap = false;

                        //
            // channelAnmLabel
            // 
            this.channelAnmLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelAnmLabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelAnmLabel.ConsoleFontStyle = FontStyleType.Italic;
            this.channelAnmLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.channelAnmLabel.DecimalPlaces = -1;
            this.channelAnmLabel.Exclusive = false;
            ComponentResource.ApplyResources(this.channelAnmLabel, "channelAnmLabel");
            this.channelAnmLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.channelAnmLabel.Name = "channelAnmLabel";
            this.channelAnmLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelAnmLabel.Offline = false;
            this.channelAnmLabel.WordWrap = false;
            //
            // channelBAbsorbance
            // 
            this.channelBAbsorbance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelBAbsorbance.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelBAbsorbance.ConsoleFontStyle = FontStyleType.Standard;
            this.channelBAbsorbance.DecimalPlaces = 4;
            this.channelBAbsorbance.Exclusive = false;
            ComponentResource.ApplyResources(this.channelBAbsorbance, "channelBAbsorbance");
            this.channelBAbsorbance.ForeColor = System.Drawing.Color.Silver;
            this.channelBAbsorbance.Name = "channelBAbsorbance";
            this.channelBAbsorbance.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelBAbsorbance.Offline = true;
            this.channelBAbsorbance.Tag = "TUV";
            this.channelBAbsorbance.WordWrap = false;

            // 
            // channelBAULabel
            // 
            this.channelBAULabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelBAULabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelBAULabel.ConsoleFontStyle = FontStyleType.Italic;
            this.channelBAULabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.channelBAULabel.DecimalPlaces = -1;
            this.channelBAULabel.Exclusive = false;
            ComponentResource.ApplyResources(this.channelBAULabel, "channelBAULabel");
            this.channelBAULabel.ForeColor = System.Drawing.Color.SlateGray;
            this.channelBAULabel.Name = "channelBAULabel";
            this.channelBAULabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelBAULabel.Offline = false;
            this.channelBAULabel.WordWrap = false;
            // 
            // waveBoxB
            // 
            this.waveBoxB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.waveBoxB.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.waveBoxB.ConsoleFontStyle = FontStyleType.Button;
            this.waveBoxB.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.waveBoxB.DecimalPlaces = 0;
            this.waveBoxB.Exclusive = false;
            ComponentResource.ApplyResources(this.waveBoxB, "waveBoxB");
            this.waveBoxB.ForeColor = System.Drawing.Color.Silver;
            this.waveBoxB.Name = "waveBoxB";
            this.waveBoxB.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.waveBoxB.Offline = true;
            this.waveBoxB.Tag = "TUV";
            this.waveBoxB.WordWrap = false;
            this.waveBoxB.Click += new System.EventHandler(SetWavelengthB);
            // 
            // channelBLabel
            // 
            this.channelBLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelBLabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelBLabel.ConsoleFontStyle = FontStyleType.Monospace;
            this.channelBLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.channelBLabel.DecimalPlaces = -1;
            this.channelBLabel.Exclusive = false;
            ComponentResource.ApplyResources(this.channelBLabel, "channelBLabel");
            this.channelBLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.channelBLabel.Name = "channelBLabel";
            this.channelBLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelBLabel.Offline = false;
            this.channelBLabel.WordWrap = false;

                        //
            // channelBnmLabel
            // 
            this.channelBnmLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.channelBnmLabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.channelBnmLabel.ConsoleFontStyle = FontStyleType.Italic;
            this.channelBnmLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.channelBnmLabel.DecimalPlaces = -1;
            this.channelBnmLabel.Exclusive = false;
            ComponentResource.ApplyResources(this.channelBnmLabel, "channelBnmLabel");
            this.channelBnmLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.channelBnmLabel.Name = "channelBnmLabel";
            this.channelBnmLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.channelBnmLabel.Offline = false;
            this.channelBnmLabel.WordWrap = false;
            // 
            // shutterState
            // 
            this.shutterState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.shutterState.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.shutterState.ConsoleFontStyle = FontStyleType.Success;
            this.shutterState.DecimalPlaces = -1;
            this.shutterState.Exclusive = false;
            ComponentResource.ApplyResources(this.shutterState, "shutterState");
            this.shutterState.ForeColor = System.Drawing.Color.Navy;
            this.shutterState.Name = "shutterState";
            this.shutterState.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.shutterState.Offline = false;
            this.shutterState.WordWrap = false;
            // 
            // shutterLabel
            // 
            this.shutterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.shutterLabel.ConsoleBackStyle = BackgroundStyleType.Clear;
            this.shutterLabel.ConsoleFontStyle = FontStyleType.Monospace;
            this.shutterLabel.DecimalPlaces = -1;
            this.shutterLabel.Exclusive = false;
            ComponentResource.ApplyResources(this.shutterLabel, "shutterLabel");
            this.shutterLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.shutterLabel.Name = "shutterLabel";
            this.shutterLabel.NumericFormat = Talrelor.Console.Utilities.ConsoleLabel.NumericFormatEnum.Currency;
            this.shutterLabel.Offline = false;
            this.shutterLabel.WordWrap = false;
            // 
            // TUVStatusControl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.shutterState);
            this.Controls.Add(this.shutterLabel);
            this.Controls.Add(this.channelALabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.channelAAbsorbance);
            this.Controls.Add(this.waveBoxA);
            this.Controls.Add(this.channelAAULabel);
            this.Controls.Add(this.channelAnmLabel);
            this.Controls.Add(this.channelBAbsorbance);
            this.Controls.Add(this.channelBAULabel);
            this.Controls.Add(this.waveBoxB);
            this.Controls.Add(this.channelBLabel);
            this.Controls.Add(this.channelBnmLabel);
            this.Name = "TUVStatusControl";
            ComponentResource.ApplyResources(this, "$this");

            ((System.ComponentModel.ISupportInitialize)(this.channelALabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAbsorbance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAAULabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelAnmLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAbsorbance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBAULabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveBoxB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBnmLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shutterLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// One Shot update of all the data
        /// </summary>
        public void UpdateControl()
        {
            // Requests a single refresh from the realtime thread, outside its normal update cycle.
            realtimeThread.OneShotUpdate();
        }

        /// <summary>
        /// Empty until a status has been parsed. Both values are parsed with the invariant culture.
        /// A warning line ending in a newline is added only when hours exceed a positive threshold.
        /// Example: hours 2100 and threshold 2000 give the warning, while a threshold of 0 never
        /// does.
        /// </summary>
        public string MaintenanceThresholdExceededText
        {
            get
            {
                string retval = string.Empty;

                if (tuvRoot != null)
                {
                    double numHours = Convert.ToDouble(tuvRoot["LampHours"].InnerText, NumberFormatInfo.InvariantInfo);
                    double threshold = Convert.ToDouble(tuvRoot["LampHoursThreshold"].InnerText, NumberFormatInfo.InvariantInfo);
                    if ((numHours > threshold) && (threshold > 0))
                    {
                        retval += Resources.GetString("TUVLampHoursWarning");
                        retval += "\n";
                    }
                }
                return retval;
            }
        }


        //
        //  Summary:
        //          get system rank for this control
        //
        public int SystemRank
        {
            get
            {
                // A fixed rank; the status XML does not affect it.
                int rank = 20;
                return rank;
            }
        }

        /// <summary>
        /// Shows no dialog, and outputXml is always null.
        /// </summary>
        public void ShowInstDialog(string name, string inputXml, out string outputXml)
        {
            outputXml = null;
        }

        private void shutterLabel_Click(object sender, EventArgs e)
        {

        }
    }
}
