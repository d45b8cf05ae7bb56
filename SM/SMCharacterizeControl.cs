/*
 * Copies the seal-characterization check box state between the form and startup parameter objects:
 * Retrieve writes the box's state into the settings and Apply sets the box from the settings, each
 * overloaded for both parameter types.
 */
using System.Xml.XPath;
using System.Windows.Forms; 
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public partial class SMCharacterizeControl : UserControl
    {
        IRemoteSM iRemoteSM = null;
        public SMCharacterizeControl(IRemoteSM iremote)
        {
            iRemoteSM = iremote;
            InitializeComponent();
        }

        public void Retrieve(SMStartupParameters settings)
        {
            settings.characterizeSeal = characterizeSeal.Checked;
        }

		public void Retrieve(CompatSMStartupParameters settings)
		{
			settings.characterizeSeal = characterizeSeal.Checked;
		}

		/// <summary>
		/// Apply mirrors Retrieve, so calling Apply and then Retrieve on the same settings leaves
		/// characterizeSeal unchanged.
		/// </summary>
		public void Apply(SMStartupParameters settings)
        {
            characterizeSeal.Checked = settings.characterizeSeal;
        }

		public void Apply(CompatSMStartupParameters settings)
		{
			characterizeSeal.Checked = settings.characterizeSeal;
		}
	}
}
