namespace GalnoRas.Editor
{
	using System.IO;

	/// <summary>
	/// Applies a license.
	/// </summary>
	public class License
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public License() { }

		/// <summary>
		/// Licensed version remove the evaluation limitations, causes method calls to return exact results and provide faster performance.
		/// </summary>
		/// <param name="licenseStream">Licensed file stream.</param>
		public void SetLicense(Stream licenseStream)
		{
			// A new loader is made on each call; this class keeps no state.
			LicenseLoader2 licReader = new LicenseLoader2();

			licReader.LoadFromStream(licenseStream);
		}

		/// <summary>
		/// Licensed version remove the evaluation limitations, causes method calls to return exact results and provide faster performance.
		/// </summary>
		/// <param name="licensePath">Path to the license file.</param>
		public void SetLicense(string licensePath)
		{
			LicenseLoader2 licReader = new LicenseLoader2();

			licReader.LoadFromLocation(licensePath);
		}
	}
}
