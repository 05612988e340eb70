/*
 * Talks to the messaging server and its CYROTO component for the configuration code. Each remote
 * call creates a new service client, sets its Url and attaches credentials from InternalLicense
 * built for the named operation, so no client is shared between calls. Recipient lookups read one
 * directory entry and reduce its address list to a service-to-address table or a list of services.
 * Connection tests fetch interface properties, judge the server type from its extension
 * properties, compare versions with InterfaceVersion.GetMin() and build a readable result message.
 * Depending on the method, errors are logged and rethrown, swallowed into empty results, or turned
 * into false with a message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text.RegularExpressions;


using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.tcsi;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;



namespace Galtarix.PRINOLOR.ImportConnector.Config.cyroto
{
    #region TcsiHelper
    public class tcsiHelper
    {
        static private Logger _logger = Logger.GetLoggerInstance(typeof(tcsiHelper));

        /// <summary>
        /// Used only to write requests to the debug log; a failure is logged with the object type
        /// and rethrown unchanged.
        /// </summary>
        static private string Serialize(object o, Type type)
        {
            try
            {
                Serializer serializer = new Serializer();
                return serializer.Serialize(o, type);
                
            }
            catch (System.Exception ex)
            {
                _logger.Error("Cannot serialize request. Object type: " + type.ToString(), ex);
                throw;
            }
        }



        /// <summary>
        /// Credentials are built for the set_get_program_version operation. A failing call is
        /// logged and rethrown, so TestPrinolorConnection handles it in its catch.
        /// </summary>
        static public string GetCyrotoVersion(string url, string userName, GaltarixSecureString password)
        {
            cyrotoService tcss = new cyrotoService();
            tcss.Url = url;
            tcss.credentials = InternalLicense.GetTwsTcsiLicensElement("set_get_program_version", userName, password);
            set_get_program_version request = new set_get_program_version();
            
            try
            {
                return tcss.tcsiGetProgramVersion(request);
            }
            catch (System.Exception ex)
            {
                _logger.Error("Cannot retreive Cyroto version.", ex);
                throw;
            }

        }


        /// <summary>
        /// Parses SET_ENTRY_RS XML in the tcsi schema namespace; the cast throws if the serializer
        /// returns another type.
        /// </summary>
        static private SET_ENTRY_RS Deserialize(string xml)
        {
            Serializer serializer = new Serializer();
            return (SET_ENTRY_RS)serializer.Deserialize(xml, typeof(SET_ENTRY_RS), "http://www.obdera.com/XMLSchema/2004/tcsi");


        }


        /// <summary>
        /// Reads the recipient entry for recipId in the +TECH section. Any exception, including a
        /// connection or credential failure, is logged and swallowed and null is returned, so
        /// callers see a failure the same way as a missing entry.
        /// </summary>
        static private SET_ENTRY_RS GetRecipient(string recipId, string url, string userName, GaltarixSecureString password)
        {
            try
            {
                cyrotoService cyroto = new cyrotoService();
                set_open_read request = new set_open_read();
                SET_ENTRY_RS dataRow = new SET_ENTRY_RS();
                dataRow.ts_recp_id = recipId;
                dataRow.ts_section = "+TECH";
                request.Item = dataRow;

                // Serialization for the log happens only when debug logging is on.
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("Serializing Open Recipient request ...");
                    _logger.Debug(tcsiHelper.Serialize(request, typeof(set_open_read)));

                }
                cyroto.Url = url;
                cyroto.credentials = cyroto.credentials = InternalLicense.GetTwsTcsiLicensElement("set_open_read", userName, password);
                return cyroto.tcsiOpenRecipient(request);

            }
            catch (System.Exception ex)
            {
                _logger.Error("Cannot retreive recipients from CYROTO", ex);
                
            }
            return null;
        }

        /// <summary>
        /// Maps each service name to one address of the recipient. A null entry, address list or
        /// item array gives an empty table.
        /// </summary>
        static public System.Collections.Hashtable GetRecipientAddresses(string recipId, string url, string userName, GaltarixSecureString password)
        {
            SET_ENTRY_RS recipientData = GetRecipient(recipId, url, userName, password);
            System.Collections.Hashtable result = new System.Collections.Hashtable();

            if (recipientData == null)
                return result;

            if (recipientData.l_full_addr == null)
                return result;

            if (recipientData.l_full_addr.Items == null)
                return result;

            SET_FULL_ADDRESS fullAddress;
            for (int i = 0; i < recipientData.l_full_addr.Items.Length; i++)
            {
                fullAddress = recipientData.l_full_addr.Items[i];
                object addr = fullAddress.Item;
                string sendId = "";
                // Fax entries give their fax number, TC entries their user id and free entries
                // their free address; any other address type leaves sendId empty, and that entry
                // is skipped.
                if (addr is SET_FAX_ADDRESS)
                {
                    sendId = ((SET_FAX_ADDRESS)addr).ts_fax_number;
                }
                else if (addr is SET_TC_ADDRESS)
                {
                    sendId = ((SET_TC_ADDRESS)addr).ts_tc_userid;
                }
                else if (addr is SET_FREE_ADDRESS)
                {
                    sendId = ((SET_FREE_ADDRESS)addr).ts_free_addr;
                }

                // The first non-empty address for each service is kept: two fax entries for
                // service FAX with numbers 111 and 222 keep 111 and log a warning for the second.
                if (!string.IsNullOrEmpty(sendId))
                {
                    //One service could have more than 1 address byt not supported
                    if (!result.ContainsKey(fullAddress.ts_service))
                    {
                        result.Add(fullAddress.ts_service, sendId);
                    }
                    else
                    {
                        _logger.Warn(string.Format("The recipient has more than one address for the same service ({0}) defined. Only the first address will be used if any mappings to this address are defined."
                        , fullAddress.ts_service));
                    }
                }
            }

            return result;
            
        }

        /// <summary>
        /// Lists distinct service names in the order they first appear, including services whose
        /// address is empty. A failed lookup or any null along the way gives an empty list.
        /// </summary>
        static public System.Collections.Generic.List<string> GetRecipientServices(string recipId, string url, string userName, GaltarixSecureString password)
        {
            SET_ENTRY_RS recipientData = GetRecipient(recipId, url, userName, password);
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            if (recipientData == null)
                return result;

            if (recipientData.l_full_addr == null)
                return result;

            if (recipientData.l_full_addr.Items == null)
                return result;

            SET_FULL_ADDRESS fullAddress;
            for (int i = 0; i < recipientData.l_full_addr.Items.Length; i++)
            {
                fullAddress = recipientData.l_full_addr.Items[i];
                if(!result.Contains(fullAddress.ts_service))
                    result.Add(fullAddress.ts_service);
               
            }

            return result;
            
        }

        /// <summary>
        /// Succeeds only when the server reports TYPE=MC in its extension properties. message is
        /// set on every path, and any exception from the lookup becomes false with the exception
        /// text.
        /// </summary>
        static public bool TestKCCConnection(string url, string user, GaltarixSecureString password, out string message)
        {
            InterfaceVersion version = new InterfaceVersion();
            version.KcConnectorVersion = BrandProviderRegistry.Instance().GetFormatVersionNumber();
            version.IsValid = true;
            try
            {

                Galtarix.PRINOLOR.ImportConnector.Config.tws.InterfaceProperties srvProp = null;

                //Find TWS properties
                srvProp = GetInterfaceProperties(url, user, password);

                version.TwsVersion = srvProp.Version;

                if (!IsKCC(srvProp))
                {
                    message = FormatKccVersionMessage(Properties.Resources.MessageVersionCheckFailed, string.Empty, version);
                    return false;
                }
                
                if (!version.IsValid)
                {
                    message = FormatKccVersionMessage(Properties.Resources.MessageVersionCheckFailed, "Invalid MC version", version);
                    return false;
                }

                
                message = FormatKccVersionMessage(Properties.Resources.MessageTestConnectionOK, string.Empty, version);
                return true;
            }
            catch (System.Exception ex)
            {
                _logger.Error(string.Format("Cannot get server version information. url:{0}", url), ex);
                message = FormatKccVersionMessage(Properties.Resources.MessageTestConnectionFailed, ex.Message, version);
                return false;
            }

        }
        /// <summary>
        /// Rejects an MC server. The checks run in this order: server type, minimum TWS version,
        /// then CYROTO version, and the CYROTO version is fetched only after the TWS check passes.
        /// The first failure sets message and returns false.
        /// </summary>
        static public bool TestPrinolorConnection(string url, out string message, string userName, GaltarixSecureString password)
        {
            InterfaceVersion version = new InterfaceVersion();
            version.IsValid = true;
            version.KcConnectorVersion = BrandProviderRegistry.Instance().GetFormatVersionNumber();
            message = string.Empty;
            try
            {

                Galtarix.PRINOLOR.ImportConnector.Config.tws.InterfaceProperties srvProp;

                //Find TWS properties
                srvProp = GetInterfaceProperties(url, userName, password);

                version.TwsVersion = srvProp.Version;

                if (IsKCC(srvProp))
                {
                    message = FormatPrinolorVersionMessage(Properties.Resources.MessageVersionCheckFailed, "Invalid server version", version);
                    return false;
                }

                CheckMinTwsVersion(version);
                if (!version.IsValid)
                {
                    message = FormatPrinolorVersionMessage(Properties.Resources.MessageVersionCheckFailed, "Invalid TWS version", version);
                    return false;
                }

                version.CyrotoVersion = GetCyrotoVersion(url, userName, password);
                CheckMinCyrotoVersion(version);
                if (!version.IsValid)
                {
                    message = FormatPrinolorVersionMessage(Properties.Resources.MessageVersionCheckFailed, "Invalid CYROTO version", version);
                    return false;
                }
                message = FormatPrinolorVersionMessage(Properties.Resources.MessageTestConnectionOK, string.Empty, version);
                return true;
            }
            catch (System.Exception ex)
            {
                _logger.Error(string.Format("Cannot get server version information. url:{0}", url), ex);
                message = FormatPrinolorVersionMessage(Properties.Resources.MessageTestConnectionFailed, ex.Message, version);
                return false;
            }

        }

        /// <summary>
        /// Drops every non-digit from the reported version and the dots from the minimum, then
        /// compares the two as integers: reported 4.2.1 becomes 421 and minimum 4.1.0 becomes 410,
        /// so the check passes. A string that fails to parse, for example one with too many digits
        /// for an int, counts as 0. An empty reported version fails at once.
        /// </summary>
        private static void CheckMinCyrotoVersion(InterfaceVersion version)
        {
            if (string.IsNullOrEmpty(version.CyrotoVersion))
            {
                version.IsValid = false;
                return;
            }

            Regex reg = new Regex("[^\\d]");

            int iver;

            int.TryParse(reg.Replace(version.CyrotoVersion, ""), out iver);

            int iCyroto;
            int.TryParse(InterfaceVersion.GetMin().CyrotoVersion.Replace(".", ""),out iCyroto);

            if (iver < iCyroto)
            {
                version.IsValid = false;
            }

        }

        /// <summary>
        /// Applies the same rule to TwsVersion: reported 3.10 becomes 310 and is compared with the
        /// minimum's TwsVersion with its dots removed; a missing version marks the result invalid.
        /// </summary>
        private static void CheckMinTwsVersion(InterfaceVersion version)
        {
            if (string.IsNullOrEmpty(version.TwsVersion))
            {
                version.IsValid = false;
                return;
            }
                
            Regex reg = new Regex("[^\\d]");

            int iver;

            int.TryParse(reg.Replace(version.TwsVersion, ""), out iver);

            int iTws;
            int.TryParse(InterfaceVersion.GetMin().TwsVersion.Replace(".", ""), out iTws);

            if (iver < iTws)
            {
                version.IsValid = false;
            }

        }

        

        /// <summary>
        /// Uses the tws client with credentials built for GetInterfaceProperties. Exceptions are
        /// not caught here and reach the catch blocks of the connection tests.
        /// </summary>
        static private Galtarix.PRINOLOR.ImportConnector.Config.tws.InterfaceProperties GetInterfaceProperties(string url, string user, GaltarixSecureString password) 
        {
            Galtarix.PRINOLOR.ImportConnector.Config.tws.tsl1Service twsSvc = new tws.tsl1Service();

            twsSvc.Url = url;
            twsSvc.credentials = InternalLicense.GetTwsLicenselement("GetInterfaceProperties", user, password);
            Galtarix.PRINOLOR.ImportConnector.Config.tws.GetInterfaceProperties request = new Galtarix.PRINOLOR.ImportConnector.Config.tws.GetInterfaceProperties();
            return twsSvc.GetInterfaceProperties(request);

        }

        /// <summary>
        /// Fetches the user list through the fax client with credentials for GetUserList, logging
        /// entry, the user count and exit. Exceptions pass to the caller.
        /// </summary>
        static public Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.UserListUser[] LoadPrinolorUsers(string url, string userName, GaltarixSecureString password)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(typeof(ConfigInfo), "LoadPrinolorUsers");
            Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.faxService tws = new tws_fax.faxService();
            _logger.Debug(string.Format("Url = {0}", url));
            tws.Url = url;
            Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.GetUserList request = new tws_fax.GetUserList();
            tws.credentials =  InternalLicense.GetTwsFaxLicensElement("GetUserList", userName, password);
            Galtarix.PRINOLOR.ImportConnector.Config.tws_fax.UserListUser[] twsUsers = tws.GetUserList(request);
            LogRegistry.GetLoggerInstance().LogDebug(typeof(ConfigInfo), "{0} users found.", twsUsers.Length.ToString());
            LogRegistry.GetLoggerInstance().DebugExit(typeof(ConfigInfo), "LoadPrinolorUsers");
            return twsUsers;


        }


        /// <summary>
        /// The match ignores case, so a property named type with value mc counts, and the first
        /// such item decides. A null property list means the server is not MC.
        /// </summary>
        private static bool IsKCC(Galtarix.PRINOLOR.ImportConnector.Config.tws.InterfaceProperties srvProp)
        {
            //Find server info (TCSS, KCC, TWS)
            if (srvProp.ExtInterfaceProperty != null)
            {
                foreach (Galtarix.PRINOLOR.ImportConnector.Config.tws.ExtensionFieldType item in srvProp.ExtInterfaceProperty)
                {

                    if (item.Name.ToUpper() == "TYPE" && item.Value.ToUpper() == "MC")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a line break to the base message. On error it then adds a blank line and the error
        /// text; otherwise it adds one line each for the service, message connector and CYROTO
        /// versions.
        /// </summary>
        private static string FormatPrinolorVersionMessage(string message, string error, InterfaceVersion iver)
        {
            
            message += System.Environment.NewLine;

            if (!string.IsNullOrEmpty(error))
            {
                message += System.Environment.NewLine;
                message += "Error message: " + error;
            }
            else
            {
                message += BrandProviderRegistry.Instance().GetServiceName() + ": " + iver.KcConnectorVersion + System.Environment.NewLine;
                message += BrandProviderRegistry.Instance().GetMessageConnectorServiceName() + ": " + iver.TwsVersion + System.Environment.NewLine;
                message += "CYROTO: " + iver.CyrotoVersion + System.Environment.NewLine;
            }

            
            return message;
        }
        /// <summary>
        /// Works like FormatPrinolorVersionMessage but without the CYROTO version line.
        /// </summary>
        private static string FormatKccVersionMessage(string message, string error, InterfaceVersion iver)
        {

            message += System.Environment.NewLine;

            if (!string.IsNullOrEmpty(error))
            {
                message += System.Environment.NewLine;
                message += "Error message: " + error;
            }
            else
            {
                message += BrandProviderRegistry.Instance().GetServiceName() + ": " + iver.KcConnectorVersion + System.Environment.NewLine;
                message += BrandProviderRegistry.Instance().GetMessageConnectorServiceName() + ": " + iver.TwsVersion + System.Environment.NewLine;
            }


            return message;
        }
    }
    #endregion TcsiHelper

}
