/*
 * Checks connection and destination settings and turns each failing check into an enum code.
 * Checks run in a fixed order, so only the first failure is reported. GetErrorDesc maps codes to
 * resource or registry messages, with one exception: for connection failures it returns the text
 * that TestConnection stored from the registry. A caller must therefore read that description on
 * the same instance, after the test and before another connection call resets it.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation
{
    internal class CommonValidator : IConfigValidationProvider
    {
        /// <summary>
        /// Text from the last TestConnection call. It is null until the first connection call runs
        /// Cleanup, and after that holds whatever the registry's last test wrote into it.
        /// </summary>
        private string _testConnectionMessage;

        /// <summary>
        /// Reset members which store validation related information
        /// </summary>
        private void Cleanup()
        {
            _testConnectionMessage = String.Empty;
        }

        public eConnectionConfigValidationResult IsValidConnection(ConnectionConfig config)
        {
            // Clears the stored test message so that a later GetErrorDesc cannot return text from
            // an earlier connection test.
            Cleanup();
            // The name is checked before the URL and the default destination, so a config with
            // several gaps reports only the missing name. The config itself must not be null.
            if (String.IsNullOrEmpty(config.ConnectionName))
            {
                return eConnectionConfigValidationResult.ConnectionNameEmpty;
            }
            else if (String.IsNullOrEmpty(config.TwsUrl))
            {
                return eConnectionConfigValidationResult.UrlEmpty;
            }
            else if (config.DefaultDestination == null || config.DefaultDestination.DestinationId == 0)
            {
                return eConnectionConfigValidationResult.InvalidDefaultDestination;
            }
            return eConnectionConfigValidationResult.OK;
        }

        public eConnectionConfigValidationResult TestConnection(string url, string userName, GaltarixSecureString password)
        {
            Cleanup();
            // The registry writes its message straight into the field through the out parameter. A
            // failed test yields the warning code, not ConnectionFailed.
            if (!BrandProviderRegistry.Instance().TestConnection(url, userName, password, out _testConnectionMessage))
            {
                return eConnectionConfigValidationResult.WarnConnectionFailed;
            }
            return eConnectionConfigValidationResult.OK;
        }

        public string GetErrorDesc(eConnectionConfigValidationResult errorCode)
        {
            switch (errorCode)
            {
                case eConnectionConfigValidationResult.ConnectionNameEmpty: return Config.Properties.Resources.MessageConnectionNameEmpty; 
                case eConnectionConfigValidationResult.UrlEmpty: return Config.Properties.Resources.MessageEmptyUrl; 
                case eConnectionConfigValidationResult.InvalidDefaultDestination: return Config.Properties.Resources.MessageMissingDefaultDestination;
                // Both failure codes return the message saved by the last TestConnection, which
                // may be empty if that test gave no text.
                case eConnectionConfigValidationResult.ConnectionFailed:
                case eConnectionConfigValidationResult.WarnConnectionFailed: return _testConnectionMessage;
                case eConnectionConfigValidationResult.OK:
                // OK and any unlisted code give an empty string. PrinolorSourceValidator treats an
                // empty string as the signal to try its own codes.
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Returns at the first failing check, so later warnings are seen only once all earlier
        /// checks pass. It does not touch the stored test message.
        /// </summary>
        public eDestinationConfigValidationResult IsValidDestination(DestinationConfig config)
        {
            if (String.IsNullOrEmpty(config.DestinationName))
            {
                return eDestinationConfigValidationResult.DestinationNameEmpty;
            }
            // The $None$ sentinel means no content option is chosen. Selecting EML or MSG import
            // satisfies the content rule on its own.
            if (config.ImportContentOption == "$None$" && !config.DocumentImportOptionEml && !config.DocumentImportOptionMSG)
            {
                return eDestinationConfigValidationResult.ImportContentNotSelected;
            }
            // At least one of these six output options must be switched on.
            if (!config.EnableEdiToXML && !config.DocumentConversionOptionTiff && !config.DocumentConversionOptionPdf && !config.DocumentImportOptionOriginal && !config.DocumentImportOptionEml && !config.DocumentImportOptionMSG)
            {
                return eDestinationConfigValidationResult.ImportOptionNotSelected;
            }
            if (!config.EnableEdiToXML)
            {
                // Without EDI-to-XML, saving originals to disk needs a TIFF or PDF conversion and
                // a real content option. For example, SaveOriginals2Disk with only Original import
                // selected fails the first condition.
                if ((config.SaveOriginals2Disk && !(config.DocumentConversionOptionTiff || config.DocumentConversionOptionPdf)) ||
                     (config.SaveOriginals2Disk && (config.ImportContentOption == "$None$")))
                {
                    return eDestinationConfigValidationResult.ImportContentNotSelected;
                }
            }
            if (String.IsNullOrEmpty(config.BatchClass))
            {
                return eDestinationConfigValidationResult.BatchClassNotSelected;
            }
            if (config.DocumentImportOptionOriginal || config.DocumentConversionOptionPdf || config.DocumentImportOptionEml || config.DocumentImportOptionMSG)
            {
                // Only options that bring in non-image files need the batch class to accept them.
                // If the batch class is not found (null), this warning is skipped.
                var bc = ACMetadataWrapper.GetBatchClass(config.BatchClass);
                if (bc != null && bc.SupportsNonImageFiles != "1")
                {
                    return eDestinationConfigValidationResult.WarnEdocumentsNotEnabled;
                }
            }
            var legacyExport = ConfigInfo.IsDocumentLevelProcesing(config.BatchClass);
            // For document-level processing, a batch size above 1 warns first. The document-class
            // warning is reached only when the batch size is 0 or 1.
            if (legacyExport && config.BatchSize > 1)
            {
                return eDestinationConfigValidationResult.WarnSingleDocBatchSize;
            }
            if (legacyExport && config.DoCreateDocument())
            {
                return eDestinationConfigValidationResult.WarnSingleDocDocClass;
            }
            if (config.XmlMappingMode == eXmlMappingMode.XmlAutoImport)
            {
                // XML auto import expects the root element to be exactly ImportSession; Equals is
                // case-sensitive.
                if (!config.XmlTypeRootElement.Equals("ImportSession"))
                {
                    return eDestinationConfigValidationResult.XmlMappingXmlAutoImport;
                }
            }
            return eDestinationConfigValidationResult.OK;
        }

        public string GetErrorDesc(eDestinationConfigValidationResult result)
        {
            switch (result)
            {
                case eDestinationConfigValidationResult.DestinationNameEmpty: return Config.Properties.Resources.MessageDestinationNameEmpty; 
                // These two texts come from the brand registry rather than from the resource file.
                case eDestinationConfigValidationResult.ImportOptionNotSelected: return BrandProviderRegistry.Instance().MessageSelectCoversionOption(); 
                case eDestinationConfigValidationResult.ImportContentNotSelected: return BrandProviderRegistry.Instance().MessageSelectContentOption(); 
                case eDestinationConfigValidationResult.BatchClassNotSelected: return Config.Properties.Resources.MessageSelectBatchClass; 
                case eDestinationConfigValidationResult.WarnEdocumentsNotEnabled: return Config.Properties.Resources.MessageEDocumentsNotEnabled;
                case eDestinationConfigValidationResult.WarnSingleDocBatchSize: return Config.Properties.Resources.MessageWarnSingleDocBatchSize;
                case eDestinationConfigValidationResult.WarnSingleDocDocClass: return Config.Properties.Resources.MessageWarnSingleDocDocClass;
                case eDestinationConfigValidationResult.XmlMappingXmlAutoImport: return Config.Properties.Resources.MessageXmlMappingXmlAutoImport;
                case eDestinationConfigValidationResult.OK: 
                default: return String.Empty;
            }
        }
    }
}
