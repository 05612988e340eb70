/*
 * Wraps a license element in one of four generated base64Binary types, one per web service proxy.
 * Each method asks the shared cyroto License helper for a license element for the function and
 * credentials, passes it through ToStringArray, and stores the result in the new wrapper's Text;
 * only the config variant forwards licenseBits.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using mcconfig = Galtarix.PRINOLOR.ImportConnector.mcconfig;

namespace Galtarix.PRINOLOR.ImportConnector.MessageSource.MC
{
	/// <summary>
	/// 
	/// PRINOLOR licensing helper class that builds the license elements for the web service requests.
	/// </summary>
	internal class Licensing
	{
		#region Public Methods

		internal static docconv.base64Binary GetDocconvLicenseElement(string function, string userName, GaltarixSecureString password)
		{
			docconv.base64Binary returnLicense = new docconv.base64Binary();
			returnLicense.Text = Config.cyroto.Licensing.License.ToStringArray(
				Config.cyroto.Licensing.License.GetLicenseElement(function, userName, password));
			return returnLicense;
		}

		/// <summary>
		/// Same steps as the docconv variant; only the wrapper type differs, so the two must stay
		/// in step if the license format changes.
		/// </summary>
		internal static Config.tws.base64Binary GetLicenseElement(string function, string userName, GaltarixSecureString password)
		{
			Config.tws.base64Binary returnLicense = new Config.tws.base64Binary();
			returnLicense.Text = Config.cyroto.Licensing.License.ToStringArray(
				Config.cyroto.Licensing.License.GetLicenseElement(function, userName, password));
			return returnLicense;
		}

		/// <summary>
		/// The unqualified base64Binary comes from the imported namespaces, so a same-named type
		/// added to another imported namespace would make this ambiguous.
		/// </summary>
		internal static base64Binary GetAlbinLicenseElement(string function, string userName, GaltarixSecureString password)
		{
			base64Binary returnLicense = new base64Binary();
			returnLicense.Text = Config.cyroto.Licensing.License.ToStringArray(
				Config.cyroto.Licensing.License.GetLicenseElement(function, userName, password));
			return returnLicense;
		}

		/// <summary>
		/// Uses the GetLicenseElement overload that also takes licenseBits.
		/// </summary>
		internal static mcconfig.base64Binary GetConfigLicenseElement(string function, string userName, GaltarixSecureString password, int licenseBits)
		{
			mcconfig.base64Binary returnLicense = new mcconfig.base64Binary();
			returnLicense.Text = Config.cyroto.Licensing.License.ToStringArray(
				Config.cyroto.Licensing.License.GetLicenseElement(function, userName, password, licenseBits));
			return returnLicense;
		} 
		#endregion
	}
}
