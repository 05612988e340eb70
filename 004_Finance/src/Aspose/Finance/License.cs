/*
 * Hands license requests to a session obtained from BootstrapLoader. Each method packs this
 * instance and its input into an argument array and passes it, with the manifest stream and a
 * string, to the session's cml method, which does the work.
 */
using System;
using System.IO;
using System.Reflection;

namespace Aspose.Finance
{
	public class License
	{
		#region Constructor

		public License()
		{
		}

		#endregion

		#region Public Methods

		public void SetLicense(string licenseName)
		{
			object[] arguments = new object[] { this, licenseName };
			// The calling assembly is captured inside SetLicense, so the session receives the
			// assembly that called this public method rather than this one.
			object[] context = new object[] { Assembly.GetCallingAssembly() };
			BootstrapLoader.GetSession().cml(BootstrapLoader.GetManifestStream(), "iPWII`lH$G", arguments, (Type[])null, (Type[])null, context);
		}

		public void SetLicense(Stream stream)
		{
			object[] arguments = new object[] { this, stream };
			BootstrapLoader.GetSession().cml(BootstrapLoader.GetManifestStream(), "", arguments);
		}

		#endregion

		#region Private Methods

		private void ApplyLicense(string licenseName, Assembly callingAssembly)
		{
			object[] arguments = new object[] { this, licenseName, callingAssembly };
			BootstrapLoader.GetSession().cml(BootstrapLoader.GetManifestStream(), "", arguments);
		}

		#endregion
	}
}
