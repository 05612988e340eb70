using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace Aspose.Excel.Web.Demos.VisualBasic
{
 	/// <summary>
 	///		Summary description for Global.
 	///	</summary>
	public class Global : System.Web.HttpApplication
 	{
 		/// <summary> 
 		///		Required designer variable.
 		/// </summary>
 		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The constructor creates the designer component container before any application or
		/// session event runs.
		/// </summary>
		public Global()
		{
			InitializeComponent();
		}	
		
		/// <summary>
		/// ASP.NET binds these handlers by name. They are empty, so the default behaviour applies
		/// to startup, requests, errors and shutdown.
		/// </summary>
		public void Application_Start(Object sender, EventArgs e)
		{

		}
 
		public void Session_Start(Object sender, EventArgs e)
		{

		}

		public void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		public void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		public void Application_Error(Object sender, EventArgs e)
		{

		}

		public void Session_End(Object sender, EventArgs e)
		{

		}

		public void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
