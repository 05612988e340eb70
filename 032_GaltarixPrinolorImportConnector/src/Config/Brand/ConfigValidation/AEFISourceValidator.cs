/*
 * Validates connector configuration by forwarding every IConfigValidationProvider call unchanged
 * to the validator passed to the constructor. It adds no checks of its own, so its results and
 * error texts are exactly those of the wrapped provider.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;
using System.Web.Services.Description;
using System.DirectoryServices.ActiveDirectory;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation
{
    internal class AEFISourceValidator : IConfigValidationProvider
    {
        /// <summary>
        /// Set only in the constructor and never null-checked, so a null argument fails at the
        /// first call rather than at construction.
        /// </summary>
        private IConfigValidationProvider _commonValidator;

        public AEFISourceValidator(IConfigValidationProvider commonValidator)
        {

            _commonValidator = commonValidator;
  
        }

        #region IConfigValidationProvider Members


        public eConnectionConfigValidationResult TestConnection(string url, string user, GaltarixSecureString password)
        {
            return _commonValidator.TestConnection(url, user, password);
        }

        public eConnectionConfigValidationResult IsValidConnection(ConnectionConfig config)
        {
            return _commonValidator.IsValidConnection(config);
        }

        public string GetErrorDesc(eConnectionConfigValidationResult errorCode)
        {
            return _commonValidator.GetErrorDesc(errorCode);
        }

        public eDestinationConfigValidationResult IsValidDestination(DestinationConfig config)
        {
            return _commonValidator.IsValidDestination(config);
        }

        /// <summary>
        /// Overloaded on the enum type; the argument's type picks this overload or the
        /// connection-result one.
        /// </summary>
        public string GetErrorDesc(eDestinationConfigValidationResult result)
        {
            return _commonValidator.GetErrorDesc(result);
        }

        #endregion
    }
}
