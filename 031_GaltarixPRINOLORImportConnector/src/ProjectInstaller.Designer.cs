using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Galtarix.PRINOLOR.ImportConnector
{
	[RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components;

		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
		private System.ServiceProcess.ServiceInstaller serviceInstaller1;

		public ProjectInstaller()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
			// 
			// serviceProcessInstaller1
			// 
			this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.serviceProcessInstaller1.Password = null;
			this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.ServiceName = Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().GetServiceName();
            this.serviceInstaller1.DisplayName = Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().GetServiceDisplayName();
            this.serviceInstaller1.Description = Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().GetServiceDescription();

            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
		}

		#endregion
	}
}
