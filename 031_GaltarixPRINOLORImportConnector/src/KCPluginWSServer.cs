/*
 * Implements a SOAP service contract over WCF that reports on the import connector's configured
 * connections. Most operations reload the configuration from storage into a shared field under a
 * lock, then read that field to build the response. Connection state comes from a live
 * GetInterfaceProperties call to each connection's remote service. The feature-licence state ORs
 * together bit flags from every connection. Invalid input or missing data is reported by throwing
 * a FaultException<result> with code "Server" rather than by returning a value.
 */
using System;
using System.Collections.Generic;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.MessageSource.MC;
using Galtarix.PRINOLOR.ImportConnector.Config;
using System.ServiceModel;

namespace Galtarix.PRINOLOR.ImportConnector
{
  [ServiceBehavior(Namespace = "http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments")]
  public class KcPluginWSServer : importPortType
  {
    Logger _logger = Logger.GetLoggerInstance(typeof(KcPluginWSServer));

    /// <summary>
    /// Guards the reload of configuration. Later reads of the field happen outside the lock.
    /// </summary>
    object syncobject = new object();
    /// <summary>
    /// Written only by LoadConfiguration. A failed reload keeps whatever value was loaded before,
    /// so it is null only if no load has succeeded yet.
    /// </summary>
    ConfigInfo configuration;

    /// <summary>
    /// Bit flags that callers OR together. For example, an evaluation licence plus one failed
    /// feature gives 0x00010001, sent as the string "65537".
    /// </summary>
    public enum eLicenceCheck
    {
      OK              = 0,
      ERROR           = 0x00000001,
      EVALUATION      = 0x00010000
    };

    public enum EConnectionState
    {
      NOTCONNECTED  = -1,
      INACTIVE      = 0,
      CONNECTED     = 1
    }

    /// <summary>
    /// Returns 0 (INACTIVE) for an inactive connection without any network call. For an active
    /// connection it returns 1 if the remote GetInterfaceProperties call succeeds, or -1 if it
    /// throws. The exception is logged with the URL and not rethrown.
    /// </summary>
    private int GetConnectionState(ConnectionConfig cfg)
    {
      string url = cfg.TwsUrl;
      int ret = 0;

      
      if (cfg.IsActive)
      {
        Config.tws.tsl1Service trans = new Config.tws.tsl1Service();
        trans.Url = url;
        // Credentials are built for the "GetInterfaceProperties" operation from the connection's
        // server user and password.
        trans.credentials = Galtarix.PRINOLOR.ImportConnector.MessageSource.MC.Licensing.GetLicenseElement("GetInterfaceProperties", cfg.GetServerUser(), cfg.GetServerPassword());

        Config.tws.GetInterfaceProperties props = new Config.tws.GetInterfaceProperties();

        try
        {
          trans.GetInterfaceProperties(props);
          ret = (int)EConnectionState.CONNECTED;
        }
        catch (Exception x)
        {
          _logger.Error(string.Format("{0}:{1}", url, x.Message));
          ret = (int)EConnectionState.NOTCONNECTED;
        }
      }
        
      return ret;
    }

    /// <summary>
    /// Reloads on every call, so each request sees the current stored configuration. The load
    /// exception is only logged, and callers detect failure solely through a null configuration.
    /// </summary>
    private void LoadConfiguration()
    {
      lock (syncobject)
      {
        try
        {
          configuration = ConfigInfo.Load(true);
        }
        catch (Exception x)
        {
          _logger.Error(x.Message);
        }
      }
    }


    /// <summary>
    /// Each call performs one synchronous remote probe per configured connection, so response time
    /// grows with the number of connections. It returns only when the input and configuration are
    /// valid. Otherwise it throws.
    /// </summary>
    public GetAllStatesOutput GetAllStates(GetAllStatesInput request)
    {
      if (request != null && request.GetAllStates != null)
      {
        GetAllStatesResponse response = new GetAllStatesResponse();
        ILicenseProvider pool = LicensePool.Instance();

        int licenseCheck = (int)eLicenceCheck.OK;
        LoadConfiguration();

        if (configuration != null)
        {
          GetAllStatesResponseConnection resp = new GetAllStatesResponseConnection();
          List<GetAllStatesResponseConnection> l = new List<GetAllStatesResponseConnection>();

          foreach (var conn in configuration.Connections)
          {
            l.Add(new GetAllStatesResponseConnection() { ConnectionName = conn.ConnectionName, ConnectionState = GetConnectionState(conn).ToString() });
            // The flags accumulate across connections, so one connection with an unlicensed
            // feature sets ERROR for the whole response.
            licenseCheck |= GetConnectionFeatureLicenseState(conn);
          }

          response.Connection = l.ToArray();
          response.FeatureLicenseState = licenseCheck.ToString();

          return new GetAllStatesOutput(response);
        }
        // ThrowFaultException always throws. The return at the end of the method only satisfies
        // the C# requirement that every path returns a value.
        ThrowFaultException("Invalid or not existing configuration");
      }
      else
      {
        ThrowFaultException("Operation GetAllStates called with invalid input data");
      }

      return new GetAllStatesOutput();
    }
    
    /// <summary>
    /// Inactive connections contribute no flags. For active ones, EVALUATION is set when the pool
    /// holds an evaluation licence, and ERROR is set when any active import, POP3 mailbox, fax
    /// import or folder import needs a feature that IsFeatureLicenseOk rejects for this
    /// connection's URL.
    /// </summary>
    private int GetConnectionFeatureLicenseState(ConnectionConfig con) 
    {
      int licenceCheck = (int)eLicenceCheck.OK;
      if (!con.IsActive)
        return licenceCheck;

      if (LicensePool.Instance().IsEvalLicense)
        licenceCheck |= (int)eLicenceCheck.EVALUATION;

      // Each active import is checked against the feature matching its connector type. The loop
      // does not break, unlike the loops below, but the flag result is the same either way.
      foreach (ActiveImport a in con.ActiveImports)
      {
        if (a.IsActive && a.Connector == eActiveImportType.MC && !LicensePool.Instance().IsFeatureLicenseOk(con.TwsUrl, eKICEDFeatures.MessagingCore))
          licenceCheck |= (int)eLicenceCheck.ERROR;

        if (a.IsActive && a.Connector == eActiveImportType.CSConnector && !LicensePool.Instance().IsFeatureLicenseOk(con.TwsUrl, eKICEDFeatures.EmberConnector))
          licenceCheck |= (int)eLicenceCheck.ERROR;

        if (a.IsActive && a.Connector == eActiveImportType.DCTMConnector && !LicensePool.Instance().IsFeatureLicenseOk(con.TwsUrl, eKICEDFeatures.DCTMImport))
          licenceCheck |= (int)eLicenceCheck.ERROR;

      }

      // Active POP3 mailboxes are checked against the same feature as the CSConnector import type.
      // One failure is enough, so the loop stops there.
      foreach (Pop3MailBox mb in con.Pop3MailboxList)
      {
        if (mb.IsActive && !LicensePool.Instance().IsFeatureLicenseOk(con.TwsUrl, eKICEDFeatures.EmberConnector))
        {
          licenceCheck |= (int)eLicenceCheck.ERROR;
          break;
        }
      }

      foreach (FaxImportConfig fc in con.FaxImportConfigList)
      {
        if (fc.IsActive && !LicensePool.Instance().IsFeatureLicenseOk(con.TwsUrl, eKICEDFeatures.File))
        {
          licenceCheck |= (int)eLicenceCheck.ERROR;
          break;
        }
      }

      foreach (FolderImportConfig fic in con.FolderImportConfigList)
      {
        if (fic.IsActive && !LicensePool.Instance().IsFeatureLicenseOk(con.TwsUrl, eKICEDFeatures.RAImport))
        {
          licenceCheck |= (int)eLicenceCheck.ERROR;
          break;
        }
      }

      return licenceCheck;
    }

    /// <summary>
    /// Unlike the other operations, this one neither validates request nor faults on a missing
    /// configuration. With no configuration it reports "0".
    /// </summary>
    public GetFeatureLicenseStateOutput GetFeatureLicenseState(GetFeatureLicenseStateInput request)
    {
      int licenceCheck = (int)eLicenceCheck.OK;
      GetFeatureLicenseStateResponse response = new GetFeatureLicenseStateResponse();
      LoadConfiguration();

      if (configuration != null)
      {
        foreach (var conn in configuration.Connections)
        {
          licenceCheck |= GetConnectionFeatureLicenseState(conn);
        }
      }

      response.State = licenceCheck.ToString();

      return new GetFeatureLicenseStateOutput(response);
    }

    /// <summary>
    /// Measures the share of received messages with a document-conversion error over the last
    /// TimeRange units for one connection and compares it to PercLimitOfConvErr. Unparsable numeric
    /// fields become 0 through TryParse.
    /// </summary>
    public TestConversionErrorsOutput TestConversionErrors(TestConversionErrorsInput request)
    {
      if (request == null || request.TestConversionErrors == null)
        ThrowFaultException("Operation TestConversionErrors called with invalid input data");

      TestConversionErrorsResponse response = new TestConversionErrorsResponse();
      MessageStatistics stats = MessageStatistics.CreateInstance();
      int iTimeRange = 0;
      Int32.TryParse(request.TestConversionErrors.TimeRange, out iTimeRange);

      // Caps the range at 1440, the one-day maximum named in the comment.
      if (iTimeRange > 1440)  // max range - one day
        iTimeRange = 1440;

      int iMinMessageCount = 1;
      // TryParse writes 0 when parsing fails, replacing the initial 1. In that case only the
      // msgCount == 0 test below stops an empty sample.
      Int32.TryParse(request.TestConversionErrors.MinMessageCount, out iMinMessageCount);

      int msgCount = stats.GetReceivedMessageCount(iTimeRange, request.TestConversionErrors.ConnectionName);

      response.TotalMsgs = msgCount.ToString();

      // Returning here also guarantees msgCount is non-zero before the percentage division below.
      if ((msgCount == 0) || (msgCount < iMinMessageCount))
      {
        response.TestResult = TestConversionErrorsResponseTestResult.NotEnoughMsgs;
        return new TestConversionErrorsOutput(response);
      }

      int errCount = stats.GetReceivedMessageCountWithError(iTimeRange, request.TestConversionErrors.ConnectionName, MessageStatistics.ErrorType.DocConversionError);

      response.NumMsgsWithConvErr = errCount.ToString();
      response.CheckedTimeRange = iTimeRange.ToString();

      // The integer division truncates. For example, 3 errors in 40 messages gives 300 / 40 = 7,
      // and with a limit of 5 the result is Fail, because 7 > 5.
      int convErrorPerc = 100 * errCount / msgCount;
      response.PercWithConvError = convErrorPerc.ToString();

      int limitOfConvErrors = 0;
      Int32.TryParse(request.TestConversionErrors.PercLimitOfConvErr, out limitOfConvErrors);
      
      if (convErrorPerc > limitOfConvErrors)
        response.TestResult = TestConversionErrorsResponseTestResult.Fail;
      else
        response.TestResult = TestConversionErrorsResponseTestResult.Success;

      return new TestConversionErrorsOutput(response);
    }

    /// <summary>
    /// Returns the connection names in configuration order. Every invalid path throws, so the null
    /// initial value is never returned.
    /// </summary>
    public GetConnectionNamesOutput GetConnectionNames(GetConnectionNamesInput request)
    {
      GetConnectionNamesOutput response = null;

      if (request != null && request.GetConnectionNames != null)
      {
        LoadConfiguration();

        if (configuration != null)
        {
          List<string> l = new List<string>();

          foreach (var conn in configuration.Connections)
          {
            l.Add(conn.ConnectionName);
          }

          response = new GetConnectionNamesOutput(l.ToArray());
        }
        else
        {
          ThrowFaultException("Invalid or not existing configuration");
        }
      }
      else
      {
        ThrowFaultException("Operation GetConnectionNames called with invalid input data");
      }

      return response;
    }

    public GetConnectionOutput GetConnection(GetConnectionInput request)
    {
      if (request != null && request.GetConnection != null)
      {
        LoadConfiguration();
        GetConnectionResponse response = new GetConnectionResponse();
        int connectionState = (int)EConnectionState.NOTCONNECTED;

        if (configuration != null)
        {
          // Finds the first connection whose name matches exactly, with case-sensitive ordinal
          // string equality.
          ConnectionConfig conn = configuration.Connections.Find((ConnectionConfig x) =>
          {
            return (x.ConnectionName == request.GetConnection.ConnectionName);
          });

          if (conn != null)
          {
            // This check duplicates the inactive case inside GetConnectionState, so inactive
            // connections still report 0 without a network call.
            if (!conn.IsActive)
              connectionState = (int)EConnectionState.INACTIVE;
            else
              connectionState = GetConnectionState(conn);

            response.ConnectionState = connectionState.ToString();
            return new GetConnectionOutput(response);
          }
          else
          {
            ThrowFaultException(String.Format("Connection name {0} doesn't exist", request.GetConnection.ConnectionName));
          }
        }
        else
        {
          ThrowFaultException("Invalid or not existing configuration");
        }

      }
      else
      {
        ThrowFaultException("Operation GetConnection called with invalid input data");
      }

      return new GetConnectionOutput();
    }

    /// <summary>
    /// A non-null request with no inner payload is accepted here. A null list of batch classes
    /// gives an empty output rather than a fault.
    /// </summary>
    public GetContentTypeListOutput GetContentTypeList(GetContentTypeListInput request)
    {
      if (request != null)
      {
        var batchClassNames = ACMetadataWrapper.GetAllBatchClasses();

        if (batchClassNames != null)
        {
          List<string> l = new List<string>();

          foreach (var batchClassName in batchClassNames)
          {
            l.Add(batchClassName.Name);
          }

          return new GetContentTypeListOutput(l.ToArray());
        }

        return new GetContentTypeListOutput();
      }
      else
      {
        ThrowFaultException("Operation GetContentTypeList called with invalid input data");
      }

      return new GetContentTypeListOutput();
    }

    /// <summary>
    /// Looks up the named batch class setup and returns it serialized as a string in
    /// ContentTypeDescription.Content. A missing or empty name and an unknown batch class each
    /// produce a distinct fault.
    /// </summary>
    public GetContentTypeDescriptionOutput GetContentTypeDescription(GetContentTypeDescriptionInput request)
    {
      ContentTypeDescription response = null;

      if (request != null && request.GetContentTypeDescription != null)
      {
        if (!String.IsNullOrEmpty(request.GetContentTypeDescription.ContentTypeName))
        {
          var batchClassSetup = ACMetadataWrapper.GetBatchClassSetup(request.GetContentTypeDescription.ContentTypeName);

          if (batchClassSetup != null)
          {
            var serializer = new Galtarix.PRINOLOR.ImportConnector.Config.Serializer();
            var serializedBatchClassSetup = serializer.Serialize(batchClassSetup, typeof(Galtarix.ACFaxShare.AscentCaptureData.BatchClassSetup));
            response = new ContentTypeDescription() { Content = serializedBatchClassSetup };
          }
          else
          {
            ThrowFaultException(String.Format("Batch class {0} doesn't exist", request.GetContentTypeDescription.ContentTypeName));
          }
        }
        else
        {
          ThrowFaultException("Empty batch class name");
        }
      }
      else
      {
        ThrowFaultException("Operation GetContentTypeDesctiption called with invalid input data");
      }

      return new GetContentTypeDescriptionOutput(response);
    }

    /// <summary>
    /// Never returns normally. The FaultException&lt;result&gt; carries the message both in the
    /// typed detail and as the fault reason, so SOAP clients can read it either way.
    /// </summary>
    private FaultException<result> ThrowFaultException(string strErrorMsg)
    {
      throw new FaultException<result>(new result() { info = strErrorMsg }, new FaultReason(strErrorMsg), new FaultCode("Server"));
    }
  }
}
