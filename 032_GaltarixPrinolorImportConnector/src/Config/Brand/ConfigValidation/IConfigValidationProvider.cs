using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation
{
	/// <summary>
	///  Return value to indicate validation error if occurs on Connection validation
	/// </summary>
	public enum eConnectionConfigValidationResult
	{
		/// <summary>
		/// Connection is valid
		/// </summary>
		OK = 0,
		/// <summary>
		/// No connection Name defined
		/// </summary>
		ConnectionNameEmpty,
		/// <summary>
		/// No Url defined (FSE, TSServer or ASServer)
		/// </summary>
		UrlEmpty,
		/// <summary>
		/// Default destination is not found within connection
		/// </summary>
		InvalidDefaultDestination,

		/// <summary>
		/// Error connecting to fax server
		/// </summary>
		ConnectionFailed,
		/// <summary>
		/// Error occurred in TWAIN Lib
		/// </summary>
		PrinolorError = 100,
		/// <summary>
		/// TWAIN Lib error: No queue configured
		/// </summary>
		NoPrinolorQueueDefined,
		/// <summary>
		/// TWAIN Lib error: Queue with username/password doesn't exist
		/// </summary>
		InvalidPrinolorUsersInDefinedQueues,


		/// <summary>
		/// General warning - not cricital
		/// </summary>
		Warning = 1000,
		/// <summary>
		/// Could not connect using ACAdapter
		/// </summary>
		WarnConnectionFailed,
		/// <summary>
		/// General warning - not cricital
		/// </summary>
		WarningPrinolor = 2000,
		/// <summary>
		/// Cannot check batch queues (otherwise the wizard will fail)
		/// </summary>
		CannotVerifyQueues
	}

	/// <summary>
	/// Codes below 1000 are errors that block saving. Warning and the codes after it (1000 and up)
	/// are only advice.
	/// </summary>
	public enum eDestinationConfigValidationResult
	{
		// Destinations error codes
		OK = 0,
		DestinationNameEmpty,
		ImportOptionNotSelected,
		ImportContentNotSelected,
		BatchClassNotSelected,
		/// <summary>
		/// An XML mapping was chosen but no XML type was set for it.
		/// </summary>
		XmlMappingWithoutXmlType,
		XmlMappingXmlAutoImport,

		// Destinations warning codes
        Warning                 = 1000,
        WarnEdocumentsNotEnabled,
	    WarnSingleDocBatchSize,
        WarnSingleDocDocClass
    }

    /// <summary>
    /// Results with a value of 0 mean valid. Codes at or above the Warning value are not critical,
    /// and the configuration may still be saved.
    /// </summary>
    public interface IConfigValidationProvider
    {
        /// <summary>
        /// Checks only the stored settings. Use TestConnection to reach the server.
        /// </summary>
        eConnectionConfigValidationResult IsValidConnection(ConnectionConfig config);
        eConnectionConfigValidationResult TestConnection(string url, string user, GaltarixSecureString password);
        eDestinationConfigValidationResult IsValidDestination(DestinationConfig config);
		/// <summary>
		/// Text shown to the user for a result code. Each enum has its own overload.
		/// </summary>
		string GetErrorDesc(eConnectionConfigValidationResult result);
		string GetErrorDesc(eDestinationConfigValidationResult result);
    }
}
