/*
 * Applies changes from an uploaded XML file to the configured plugin configuration file.
 * UpdateKCpluginConfig checks that the upload exists and ends in .xml. LoadingXmls then loads the
 * upload into doc and the current configuration into upddoc, and validates doc against an XSD
 * beside the configuration. CalculateModifyPaths and Findxpaths turn each ConnectionConfig row of
 * the upload into Id-qualified XPath strings in updpaths. Findxpathelements expands those into
 * leaf paths in updxpaths, and EditConfigXML writes an encrypted value into upddoc for each. Every
 * failing step logs, sets alertMessage and clears the shared returnStaus flag; the lists and the
 * flag are never reset, so each call builds on what earlier calls on the same instance left.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class GardanixPluginModify
    {
        private Logger _logger = Logger.GetLoggerInstance(typeof(GardanixPluginModify));
        private string alertMessage = "";
        private List<string> updpaths = new List<string>();
        private List<string> updxpaths = new List<string>();
        private XmlDocument doc = new XmlDocument();
        private XmlDocument upddoc = new XmlDocument();
        /// <summary>
        /// Starts true and is only ever set to false; UpdateKCpluginConfig returns it as the
        /// overall result.
        /// </summary>
        private bool returnStaus = true;
        #region Local variables for config xml

        private string configFilePath;
        private string updConfigFilePath;

        #endregion

        public void ConfigureGardanixXmlLogger()
        {
            Logger.SetLogConfigaration(BrandProviderRegistry.Instance().GetLoggerFilePath());
            // The log file is placed, under a fixed name, in the directory of the configuration
            // log file path.
            Logger.GetLoggerInstance(typeof(GardanixPluginModify)).sLogFile = Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigLogFilePath()) + @"\GARDANIX_ED_Connector_XmlConfig.txt";
            Logger.GetLoggerInstance(typeof(GardanixPluginModify)).sListenerName = "PRINOLORImportConnectorConfig";
        }

        /// <summary>
        /// To Update the Config file
        /// </summary>
        /// <param name="updConfigPath"></param>
        /// <returns></returns>
        public bool UpdateKCpluginConfig(string updConfigPath)
        {
            ConfigureGardanixXmlLogger();
            updConfigFilePath = updConfigPath;
            if (File.Exists(updConfigFilePath))
            {
                // The extension is upper-cased before comparing, so ".xml" and ".Xml" both pass.
                if (Path.GetExtension(updConfigFilePath).ToUpper() == ".XML")
                {
                    // The three steps must run in this order: updpaths feeds Findxpathelements,
                    // and the updxpaths it fills drives EditConfigXML. If loading or validation
                    // fails, nothing is changed.
                    if (LoadingXmls())
                    {
                        CalculateModifyPaths();
                        Findxpathelements();
                        EditConfigXML();
                    }
                    else { returnStaus = false; }
                }
                else
                {
                    alertMessage = "The uploaded file:" + updConfigFilePath + " is not a valid XML format";
                    _logger.Error(alertMessage);
                    returnStaus = false;
                }
            }
            else
            {
                alertMessage = "The uploaded Path:" + updConfigFilePath + " did not have XML file";
                _logger.Error(alertMessage);
                returnStaus = false;
            }
            return returnStaus;
        }

        /// <summary>
        /// To Load and Validated the Modify Config file along with GARDANIX-ED-KCPlugIn
        /// </summary>
        /// <returns></returns>
        private bool LoadingXmls()
        {
            try
            {
                configFilePath = BrandProviderRegistry.Instance().GetConfigFilePath();
                string xsdname = Path.GetDirectoryName(configFilePath) + @"\ModifyGardanixConfig.xsd";
                // doc is the uploaded modify file and upddoc is the configuration being changed;
                // every later step reads paths and values from doc and writes into upddoc.
                doc.Load(updConfigFilePath);
                upddoc.Load(configFilePath);
                _logger.Info("GARDANIX-ED-KCPlugIn file and " + Path.GetFileName(updConfigFilePath) + " files are Processed");
                // The schema file must sit in the same directory as the configuration file.
                doc.Schemas.Add(null, xsdname);
                try
                {
                    // With no handler given, Validate throws on the first schema error, which the
                    // inner catch reports as a format problem; load errors fall through to the
                    // outer catch instead.
                    doc.Validate(null);
                    _logger.Info(Path.GetFileName(updConfigFilePath) + " file validated with the XSD file");
                }
                catch (Exception ex)
                {
                    alertMessage = "Updated XML file:" + updConfigFilePath + " is not as per the format";
                    _logger.Error(alertMessage + ex);
                    returnStaus = false;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                alertMessage = "Loading Failed.." + ex.Message.ToString();
                _logger.Error(alertMessage);
                returnStaus = false;
                return false;
            }

        }

        /// <summary>
        /// This function will help to check if the given string is valid base64.
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        private bool IsBase64(string base64String)
        {
            // Check if null or empty string or contains any white space
            if (string.IsNullOrEmpty(base64String) || base64String.Length % 4 != 0
             || base64String.Contains(" ") || base64String.Contains("\t") || base64String.Contains("\r") || base64String.Contains("\n"))
            {
                returnStaus = false;
                return false;
            }
            // Example: "QUJD" passes the length and whitespace checks and decodes, so the result
            // is true; "QUJ" fails the multiple-of-four check and is rejected without decoding.
            // Every false result also clears returnStaus.
            try
            {
                // Try to convert the given stribg from base64 and excepet if any exception occured than not a valid base64
                Convert.FromBase64String(base64String);
                return true;
            }
            catch (Exception ex)
            { 
                alertMessage = "The password is not a valid base64 string " + ex.ToString();
                _logger.Error(alertMessage);
                returnStaus = false;
            }
            returnStaus = false;
            return false;
        }


        /// <summary>
        /// To Encrypt the password for the prodduction server
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private string EncryptPassword(string password)
        {
            // A null password is encrypted as an empty string.
            string sEncPassword = string.Empty;
            if (string.IsNullOrEmpty(password))
                password = string.Empty;
            Encryption.EncryptString(password, out sEncPassword, Encryption.ConvFlags.EMPTY_VALUE | Encryption.ConvFlags.SHORT_PREFIX | Encryption.ConvFlags.DETECT_PREFIX);
            return sEncPassword;
        }

        /// <summary>
        /// To Update Config XML
        /// </summary>
        private void EditConfigXML()
        {
            string alert = "";
            int count = 0;
            foreach (string xpath in updxpaths)
            {
                // Each relative path is prefixed with the root element's name. For example, root
                // Config with
                // /ConnectionConfigurations/ConnectionConfig[Id='7']/Servers/Server[Id='2']/Password
                // selects /Config/ConnectionConfigurations/... in each document. Only the first
                // match in each document is used.
                XmlNodeList updlist = upddoc.DocumentElement.SelectNodes("/" + upddoc.DocumentElement.Name + xpath);
                if (updlist.Count > 0)
                {
                    XmlNodeList strlist = doc.DocumentElement.SelectNodes("/" + doc.DocumentElement.Name + xpath);
                    // The path was built from doc, so doc has at least one match here.
                    string str = strlist[0].InnerText;
                    // The value must start with ".:" and the rest must be base64; the whole text,
                    // prefix included, is what gets encrypted into the configuration.
                    if (str.StartsWith(".:", StringComparison.Ordinal))
                    {
                        if (IsBase64(str.Substring(2, str.Length - 2)))
                        {
                            updlist[0].InnerText = EncryptPassword(strlist[0].InnerText); ;
                            count = count + 1;
                            // Only this branch counts as a success; a bad value, or a path missing
                            // from the configuration, adds a line to alert instead.
                            continue;
                        }
                        else
                            alert = alert + "Password in this xpath is not in encoded base64 format" + xpath.ToString() + Environment.NewLine;
                    }
                    else
                        alert = alert + "Password in this xpath is not appended with .:" + xpath.ToString() + Environment.NewLine;
                }
                else
                { alert = alert + "xpath are not found in GARDANIX-ED-KCPlugIn.xml:" + xpath.ToString() + Environment.NewLine; returnStaus = false; ; }

            }
            // The configuration is saved only when every path succeeded, so one bad value leaves
            // the file untouched. With no paths at all, 0 equals 0 and the unchanged document is
            // saved.
            if (count == updxpaths.Count)
            {
                upddoc.Save(configFilePath);
                _logger.Info("GARDANIX-ED-KCPlugIn Updated as per uploaded modify XML file");
            }
            else
            {
                alertMessage = "GARDANIX-ED-KCPlugIn file not updated: Problems found in updated XML" + Environment.NewLine + alert;
                _logger.Error(alertMessage);
                returnStaus = false;
            }
            
        }

        /// <summary>
        /// To find the xpaths of Single line element
        /// </summary>
        private void Findxpathelements()
        {
            // Each Id-qualified row path from updpaths becomes one path per child node other than
            // Id. For example, .../Server[Id='2'] with children Id and Password gives
            // .../Server[Id='2']/Password.
            foreach (string path in updpaths)
            {
                XmlNodeList xrow = doc.DocumentElement.SelectNodes("/" + doc.DocumentElement.Name + path);
                if (xrow.Count > 0)
                {
                    foreach (var row in xrow)
                    {
                        foreach (XmlNode child in ((XmlNode)row).ChildNodes)
                        {
                            if (child.Name != "Id")
                                updxpaths.Add(path + "/" + child.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To find line xpaths with the Id.
        /// </summary>
        private void CalculateModifyPaths()
        {
            string row = "/ConnectionConfigurations/ConnectionConfig";
            XmlNodeList list = doc.DocumentElement.SelectNodes("/" + doc.DocumentElement.Name + row);
            // The Id child sets the row prefix, so it has to come before its siblings; any child
            // read earlier gets an empty prefix. Example: a row with Id 7 and a Servers child
            // whose Server holds Id 2 yields
            // /ConnectionConfigurations/ConnectionConfig[Id='7']/Servers/Server[Id='2'].
            foreach (XmlNode xrow in list)
            {
                string path = "";
                foreach (XmlNode child in xrow.ChildNodes)
                {
                    if (child.Name == "Id")
                        path = row + "[" + child.Name + "='" + child.InnerText + "']/";
                    else
                    {
                        // Findxpaths scans the child's inner XML for elements that have the same
                        // name as its first child.
                        foreach (string xpath in Findxpaths(child.InnerXml, child.FirstChild.Name))
                            updpaths.Add(path + child.Name + xpath);

                    }
                }
            }
        }

        /// <summary>
        /// To find the multiple level nested elements xpaths
        /// </summary>
        /// <param name="strxml"></param>
        /// <param name="childname"></param>
        /// <returns></returns>
        private List<string> Findxpaths(string strxml, string childname)
        {
            List<string> paths = new List<string>();
            // Fragment conformance lets the inner XML hold several sibling elements without a
            // single root element.
            var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            XmlReader reader = XmlReader.Create(new StringReader(strxml), settings);
            // An element named childname starts a /name segment, and an Id element appends [Id='
            // whose value is closed by the next node read. The end tag of childname emits the path
            // built so far. Trace for <Server><Id>2</Id><Password>x</Password></Server> with
            // childname Server: /Server, then /Server[Id=', then /Server[Id='2'], which is emitted
            // at </Server>.
            string xpath = "";
            string key = "";
            while (reader.Read())
            {
                // This check runs before the node-type checks, so it consumes the node right after
                // an Id start tag, normally its text.
                if (key == "Id")
                {
                    xpath = xpath + reader.Value + "']";
                    key = "";
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    key = reader.LocalName.ToString();
                    if (key == "Id")
                        xpath = xpath + "[" + key + "='";
                    else if (key == childname)
                        xpath = xpath + "/" + key;
                }
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.ToString() == childname)
                    {
                        paths.Add(xpath);
                        xpath = "";
                    }
                }
            }
            return paths;
        }
    }
}
