/*
 * Handles per-feature licenses from a clustered license server, tracked for each pair of feature
 * and host. InitLicense(stationID) opens the connection, retrying with the local host name; it
 * aligns the server's license names with the feature enum descriptions and detects evaluation
 * mode. ReserveFeatureLicense records a request in featureList for the host taken from a URL.
 * CommitFeatureLicenses then asks the server, one feature at a time, for as many licenses as there
 * are requested entries, stepping the count down on one specific error, and marks that many
 * entries Licensed; IsFeatureLicenseOk answers from those flags. RollbackFeatureLicenses and
 * ResetFeatureLicenses send a zero count to the server, and Dispose triggers the rollback.
 * featureList, the connection and challenge are shared state, guarded by _schlussel.
 */
using System;
using System.Collections.Generic;
#region Ascent, Galtarix and Third Party Namespaces
using Galtarix.ASBU.ACLicClnt;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Common.DORVOLINLog;
using System.Text;
using System.Net;
#endregion

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    /// <summary>
    /// OEM license provider
    /// </summary>
    public class KICEDLicenseProvider : ILicenseProvider, IDisposable
    {
        // license state
        private bool _initialized = false;
        /// <summary>
        /// Guards featureList, the connection and challenge across init, reserve, commit, rollback
        /// and reset.
        /// </summary>
        private object _schlussel = new Object();
        private Galtarix.Common.DORVOLINLog.Logger _logger =
            Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(KICEDLicenseProvider));
        /// <summary>
        /// Same first-failure logging scheme as InitLicense's catch block: Ex logger for the first
        /// failure, regular logger for repeats.
        /// </summary>
        private bool _invalidLicenseLogged = false;

        /// <summary>
        /// Passed by reference into each server request, and reset to 0 before every call.
        /// </summary>
        private int challenge = 0;
        private bool _isEvalLicense = false;   // Is eval license?
        private LicClientClusteredConnection _licClusteredClientConnection;
        /// <summary>
        /// One entry per distinct feature ID and host. Entries are added by reservations, flagged
        /// by commits, and never removed in the shown code.
        /// </summary>
        private List<KICEDFeature> featureList = new List<KICEDFeature>();
        /// <summary>
        /// Collects reservation failures across calls; it is appended to and never cleared here,
        /// and CommitFeatureLicenses writes it to the event log.
        /// </summary>
        private StringBuilder reserveFeatureLog = new StringBuilder();
        /// <summary>
        /// The three commit logs are recreated at the start of each CommitFeatureLicenses call.
        /// </summary>
        private StringBuilder commitSuccessLog;
        private StringBuilder commitErrorLog;
        private StringBuilder commitWarningLog;

        /// <summary>
        /// The constructor does not connect; InitLicense(stationID) must run before any member that
        /// uses _licClusteredClientConnection.
        /// </summary>
        public KICEDLicenseProvider()
        {
            GARDANIXBinaryResolver.InitializeAssemblyLoader();
           
        }

        /// <summary>
        /// Initializes ACLicClnt connection
        /// </summary>
        public void InitLicense(string stationID)
        {
            // The whole init runs under the lock, so a reinit triggered from an evaluation check
            // cannot interleave with a commit or rollback.
            lock (_schlussel)
            {
                try
                {
                    _logger.Info("Initializing license for " + stationID);
                    try
                    {
                        // The first attempt uses the given station ID.
                        _licClusteredClientConnection = new LicClientClusteredConnection(stationID);
                        _licClusteredClientConnection.Init();
                    }
                    catch (Exception e)
                    {
                        _logger.Error("Failed to  initialize license.", e);
                        // The fallback uses the host name that DNS returns for "localhost". If
                        // this second Init also throws, the outer catch marks the provider
                        // uninitialized.
                        _logger.Info("Retrying with FQDN " + System.Net.Dns.GetHostEntry("localhost").HostName);
                        _licClusteredClientConnection = new LicClientClusteredConnection(System.Net.Dns.GetHostEntry("localhost").HostName);
                        _licClusteredClientConnection.Init();
                    }
                    _logger.Info("Initializing license success ...");
                    // ChangeOldLicenseName catches its own errors, so a failed rename does not
                    // fail the init.
                    ChangeOldLicenseName();
                    if (_licClusteredClientConnection.IsEvaluationMode())
                    {
                        LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Evaluation license found.");
                        _isEvalLicense = true;
                    }

                    // An expiry warning or a background error raised here still counts as a failed
                    // init through the outer catch.
                    CheckExpirationWarning();
                    _licClusteredClientConnection.CheckForBackgroundException();
                    _initialized = true;
                }
                catch (Exception e)
                {
                    _initialized = false;
                    ILogger logInstance = _invalidLicenseLogged
                        ? LogRegistry.GetLoggerInstance()
                        : LogRegistry.GetLoggerInstanceEx();

                    logInstance.LogError(GetType(), "Cannot initialize license.", e, EventLogID.TCM_AEF_CANNOT_INIT_LICENSE_ERROR);

                    if (!_invalidLicenseLogged)
                    {
                        _invalidLicenseLogged = true;
                    }
                }
            }
        }

        public void ChangeOldLicenseName()
        {
            // Each enum member serves both as the license ID (its integer value) and as the
            // expected name (its description).
            Array itemValues = Enum.GetValues(typeof(eKICEDFeatures));
            try
            {
                foreach (eKICEDFeatures eValue in itemValues)
                {
                    // The server-side name is overwritten whenever it differs from the enum
                    // description.
                    string description = Util.GetEnumDescription(eValue);
                    // Compare existing license name with new license name and replace
                    if (_licClusteredClientConnection.GetSystemLicenseName((int)eValue).CompareTo(description) != 0)
                    {
                        _licClusteredClientConnection.SetLicenseName((int)eValue, description);
                    }
                }


            }
            catch (Exception e)
            {
                // The first failure ends the loop, so later features keep their old names; it is
                // logged only at Info level.
                _logger.Info("Error while changing license(Non-Fatal).Exception: " + e.Data.ToString());
                return;

            }
        }

        /// <summary>
        /// Returns only the hostname for the passed url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>

        private string HostFromUrl(string url)
        {
            // An empty string is returned when the URL cannot be parsed, so all unparsable URLs
            // share one empty connection key.
            string returnValue = string.Empty;
            try
            {
                // Parsing needs an absolute URI. Host drops the scheme, port and path, so URLs
                // that differ only in port or path map to the same connection.
                Uri uri = new Uri(url);
                returnValue = uri.Host;
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("{0} {1}", url, ex.Message));
            }
            return returnValue;
        }

        /// <summary>
        /// Requests license for a specific feature. If successfull feature is added to the featureList.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="featureID"></param>
        /// <returns>True if successful, otherwise false</returns>
        public bool ReserveFeatureLicense(string url, eKICEDFeatures featureID)
        {
            string connection = HostFromUrl(url);
            string eKICEDName = Util.GetEnumDescription(featureID);
            bool returnValue = false;
            // Requested starts false and is set only on the volume path, so entries added in
            // evaluation mode carry Requested false.
            KICEDFeature requestedFeature = new KICEDFeature();
            requestedFeature.Connection = connection;
            requestedFeature.ID = (int)featureID;

            if (_isEvalLicense)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), string.Format("Request license for {0} for connection {1} (evaluation license mode)", eKICEDName, url));
                if (!IsEvalLicenseOk())
                {
                    // A failed evaluation check reinitializes with the machine name and reports
                    // failure for this request.
                    InitLicense(System.Environment.MachineName);
                    return false;
                }
                AddFeatureToList(requestedFeature);
                return true;
            }

            lock (_schlussel)
            {
                try
                {
                    // Only confirms that the server knows this license ID; nothing is consumed
                    // until CommitFeatureLicenses.
                    _licClusteredClientConnection.GetLicenseInfoFromID((int)featureID);
                    requestedFeature.Requested = true;
                    AddFeatureToList(requestedFeature);
                    returnValue = true;
                }
                catch (Exception e)
                {
                    // The failure is kept for the event log at commit time rather than logged now.
                    reserveFeatureLog.Append(string.Format("The license request for {0} for connection {2} failed with error:\n{1}\n\r", eKICEDName, e.Message, url));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Adds the requested feature to the list of all features if it has not been requested before.
        /// </summary>
        /// <param name="requestedFeature"></param>
        private void AddFeatureToList(KICEDFeature requestedFeature)
        {
            // Matching is on ID and connection together. A repeat request keeps the existing entry
            // and its flags, so it is not counted twice.
            KICEDFeature feature = null;
            foreach (KICEDFeature f in featureList)
            {
                if (f.ID == requestedFeature.ID && f.Connection == requestedFeature.Connection)
                {
                    feature = f;
                    break;
                }
            }

            if (feature == null)
            {
                featureList.Add(requestedFeature);
            }
        }

        // Returns the current number of licensed features
        private int GetCurrentFeatureCount(eKICEDFeatures feature)
        {
            // Counts Licensed entries for this feature across all connections; rollback uses it to
            // decide whether to release.
            int licensed = 0;

            foreach (KICEDFeature f in featureList)
            {
                if (f.ID == (int)feature && (f.Licensed))
                {
                    licensed++;
                }
            }
            return licensed;
        }

        // Returns the number of requested features from the feature list.
        private int GetReservedFeatures(eKICEDFeatures feature)
        {
            // Counts Requested entries for this feature across all connections, which is the
            // amount a commit first asks for.
            int requested = 0;

            foreach (KICEDFeature f in featureList)
            {
                if (f.ID == (int)feature && (f.Requested))
                {
                    requested++;
                }
            }
            return requested;
        }

        //Sets the licensed variable in the featureList for the requested number of license features
        private void SetCommittedLicense(eKICEDFeatures feature, int total)
        {

            // Marks the first total requested entries in list order. Example: three requested
            // hosts and total 2 give the first two Licensed, while the third stays unlicensed and
            // fails IsFeatureLicenseOk.
            int committed = 0;
            foreach (KICEDFeature f in featureList)
            {
                if (f.ID == (int)feature && (f.Requested))
                {
                    if (committed < total)
                    {
                        f.Licensed = true;
                        committed++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if the feature licensing request for the currrent connection succeeded.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="feature"></param>
        /// <returns></returns>
        public bool IsFeatureLicenseOk(string url, eKICEDFeatures feature)
        {
            string connection = HostFromUrl(url);

            if (_isEvalLicense)
            {
                // In evaluation mode the feature list is not consulted; only the evaluation check
                // matters.
                if (!IsEvalLicenseOk())
                {
                    InitLicense(System.Environment.MachineName);
                    return false;
                }
                return true;
            }

            lock (_schlussel)
            {
                // A host counts as licensed only when an entry for it was both reserved and marked
                // during a commit.
                foreach (KICEDFeature f in featureList)
                {
                    if (f.Connection == connection && f.ID == (int)feature && f.Licensed == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if KC or TWS licensing was set up
        /// It is only used as a precondition for other operations that rely
        /// on licHander to be successfully initialized
        /// For the evaluation license, this returns true as long as TWS Service can be instantiated.
        /// There is not check for expiry of the evaluation license
        /// To check for the validity of the evaluation license before every operation the CommitLicense method
        /// must be called
        /// </summary>
        /// <returns></returns>
        public bool IsLicenseOk()
        {

            // Only reflects whether init succeeded; evaluation state and feature counts play no
            // part.
            return _initialized;
        }

        /// <summary>
        /// Returns true if the license is an evaluation license
        /// </summary>
        public bool IsEvalLicense
        {
            get { return _isEvalLicense; }
        }

        /// <summary>
        /// Returns true if the evaluation license is OK - i.e. not expired.
        /// Logs an error to the event log if this fails.
        /// </summary>
        /// <returns></returns>
        private bool IsEvalLicenseOk()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "IsEvalLicenseOk");
            try
            {
                // For evaluation mode, the absence of a background error is the only condition
                // checked.
                _licClusteredClientConnection.CheckForBackgroundException();
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Evaluation license error:", e);
                return false;
            }

            CheckExpirationWarning();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "IsEvalLicenseOk");
            _invalidLicenseLogged = false;
            return true;
        }

        /// <summary>
        /// Logs a warning if the license is about to expire.
        /// </summary>
        private void CheckExpirationWarning()
        {
            // A null or empty result means nothing is due to expire; this runs on init and on
            // every evaluation check.
            string expirationWarning = _licClusteredClientConnection.GetExpireSoonWarning();

            if (!string.IsNullOrEmpty(expirationWarning))
            {
                LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(),
                        "Galtarix Import Connector – Electronic Documents license expires soon." + expirationWarning,
                        EventLogID.TCM_AEF_LICENSE_EXPIRES_SOON_WARNING);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// The finalizer path passes false, so Dispose does not release server licenses then; only
        /// an explicit Dispose rolls them back.
        /// </summary>
        ~KICEDLicenseProvider()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls no-ops.
            if (!this.disposed)
            {
                // Releases the committed feature licenses on the server; RollbackFeatureLicenses
                // returns at once in evaluation mode or when uninitialized.
                if (disposing)
                {
                    //Cleanup code
                    RollbackFeatureLicenses();
                }

                disposed = true;
            }
        }

        #endregion

        ///<summary>
        /// Unused: Used for Dynamic Licensing only
        /// </summary>
        public bool ReserveLicense()
        {
            // Volume reservation does not apply to this provider, so these always succeed.
            return true;
        }

        ///<summary>
        /// Unused: Used for Dynamic Licensing only
        /// </summary>
        public bool CommitLicense()
        {
            return (true);
        }

        /// <summary>
        /// Commits license requests for all reserved features. 
        /// </summary>
        public bool CommitFeatureLicenses()
        {
            // Resetting the logs
            commitSuccessLog = new StringBuilder();
            // reserveFeatureLog is not reset here, so reservation failures from earlier calls are
            // reported again.
            commitErrorLog = new StringBuilder();
            commitWarningLog = new StringBuilder();

            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Committing requested licenses ...");

            // In evaluation mode every entry in the list is marked Licensed, whether or not it was
            // requested, and the server is not asked.
            if (_isEvalLicense)
            {
                if (!IsEvalLicenseOk())
                {
                    InitLicense(System.Environment.MachineName);
                    return false;
                }
                commitSuccessLog.Append("Operating in evaluation license mode.");
                foreach (KICEDFeature f in featureList)
                {
                    f.Licensed = true;
                    commitSuccessLog.Append("\n\r");
                    commitSuccessLog.Append(Util.GetEnumDescription((eKICEDFeatures)Enum.Parse(typeof(eKICEDFeatures), f.ID.ToString())));
                }

                LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(),
                    commitSuccessLog.ToString(),
                    EventLogID.TCM_AEF_GENERAL_INFO);
                return true;
            }

            // Volume commit: one server request sequence per enum member that has requested
            // entries.
            lock (_schlussel)
            {
                commitSuccessLog.Append("GARDANIX Electronic Documents licensed features:");

                foreach (eKICEDFeatures eValue in Enum.GetValues(typeof(eKICEDFeatures)))
                {
                    string eKICEDName = Util.GetEnumDescription(eValue);

                    try
                    {
                        challenge = 0;
                        // Features with no requested entries are skipped without a server call.
                        int requested = GetReservedFeatures(eValue);

                        if (requested > 0)
                        {

                            _logger.Info(string.Format("commit license {0}", eKICEDName));
                            int count = requested;
                            // The loop ends on a successful request, on any error other than 8001,
                            // or when count reaches 0. Example: with 3 requested, if the server
                            // rejects 3 and 2 with 8001 and accepts 1, two warnings are logged and
                            // one entry is marked Licensed.
                            while (true)
                            {
                                // Done, still could not commit all. Just log all that could not be commited
                                if (count == 0)
                                {
                                    commitErrorLog.Append(string.Format("No more licenses available for {0}", eKICEDName));
                                    break;
                                }

                                try
                                {
                                    challenge = 0;
                                    // Re-entering _schlussel on the same thread does not block.
                                    lock (_schlussel)
                                    {
                                        // The count covers all connections that requested this
                                        // feature, requested in one call.
                                        _licClusteredClientConnection.RequestClusteredFeatureLicenses((int)eValue, count,
                                            ref challenge);
                                    }
                                    // Only after the server accepts the request are count entries
                                    // flagged Licensed.
                                    SetCommittedLicense(eValue, count);
                                    commitSuccessLog.Append(string.Format("\n\r{0} license {1}", count, eKICEDName));

                                    break;
                                }
                                catch (LicClientException x)
                                {
                                    // Only error code 8001 leads to a retry with one fewer
                                    // license; any other client error records an error entry and
                                    // gives up on this feature.
                                    if (x.Error == 8001)
                                    {
                                        commitWarningLog.Append(string.Format("Committing {0} license(s) {1} failed with error:\n\r{2}.", count, eKICEDName, x.Message));
                                        count--;
                                        if (count > 0)
                                        {
                                            commitWarningLog.Append(string.Format("\n\rWill retry it with {0}.", count));
                                        }
                                        commitWarningLog.Append("\n\r");
                                    }
                                    else
                                    {
                                        commitErrorLog.Append(string.Format("Feature {0}:\n\r{1}", eKICEDName, x.Message));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions of other types are logged for this feature only, and the loop
                        // goes on to the next feature.
                        LogRegistry.GetLoggerInstance().LogError(GetType(), string.Format("Cannot commit {0} license.", eKICEDName), e, EventLogID.TCM_AEF_CANNOT_INIT_LICENSE_ERROR);
                    }
                }

                // The event log receives reservation failures, then warnings, then errors, then
                // the success summary.
                if (reserveFeatureLog.ToString().Length > 0)
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(GetType(), reserveFeatureLog.ToString(), EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
                }

                if (commitWarningLog.ToString().Length > 0)
                {
                    LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(), commitWarningLog.ToString(), EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
                }

                if (commitErrorLog.ToString().Length > 0)
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(GetType(), commitErrorLog.ToString(), EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
                }

                LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(),
                        commitSuccessLog.ToString(),
                        EventLogID.TCM_AEF_GENERAL_INFO);

                // The per-entry dump lists every feature and host with its Requested and Licensed
                // flags.
                if (_logger.IsDebugEnabled)
                {
                    foreach (KICEDFeature f in featureList)
                    {
                        string tmpExName = Util.GetEnumDescription((eKICEDFeatures)Enum.Parse(typeof(eKICEDFeatures), f.ID.ToString()));
                        _logger.Debug(string.Format("{1}({0}) requested:{2} , licensed:{3}",
                                                                      f.Connection, tmpExName, f.Requested, f.Licensed));
                    }
                }

            }
            // Returns true even when some features got fewer licenses than requested; callers
            // check each host with IsFeatureLicenseOk.
            return (true);

        }

        ///<summary>
        /// Unused: Used for Dynamic Licensing only
        /// </summary>
        public bool RollbackReservedLicense()
        {
            return true;
        }

        /// <summary>
        /// Rolls back all feature license requests
        /// </summary>
        public void RollbackFeatureLicenses()
        {
            // Skipped in evaluation mode and before a successful init, since no server licenses
            // are held then.
            if (_isEvalLicense || !_initialized)
            {
                return;
            }

            lock (_schlussel)
            {
                foreach (eKICEDFeatures eValue in Enum.GetValues(typeof(eKICEDFeatures)))
                {
                    // Only features with Licensed entries in this instance's list are released.
                    int licensedFeatures = GetCurrentFeatureCount(eValue);
                    try
                    {
                        if (licensedFeatures > 0)
                        {
                            challenge = 0;
                            _logger.Info(string.Format("Release {1} licenses with license ID {0}", Util.GetEnumDescription(eValue), licensedFeatures));
                            // A count of 0 is sent for the release; the entries' Licensed flags in
                            // featureList are left unchanged.
                            _licClusteredClientConnection.RequestClusteredFeatureLicenses((int)eValue, 0, ref challenge);
                        }
                    }
                    catch (Exception e)
                    {
                        LogRegistry.GetLoggerInstanceEx().LogError(GetType(), e.Message, EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
                    }
                }
            }
        }

        public void ResetFeatureLicenses()
        {
            // Unlike rollback, this sends 0 for every feature whatever featureList holds, and it
            // does not check _initialized.
            if (!_isEvalLicense)
            {
                _logger.Info("ResetFeatureLicenses");
                lock (_schlussel)
                {

                    foreach (eKICEDFeatures eValue in Enum.GetValues(typeof(eKICEDFeatures)))
                    {
                        try
                        {
                            challenge = 0;
                            _licClusteredClientConnection.RequestClusteredFeatureLicenses((int)eValue, 0, ref challenge);
                        }
                        catch (Exception e)
                        {
                            LogRegistry.GetLoggerInstanceEx().LogError(GetType(), e.Message, EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns license information for the different features - so far this is used
        /// for volume based licensing of Electronic Documents and Local Scanning
        /// </summary>
        /// <returns></returns>
        public KICEDLicenseInfo[] GetLicenseInfo()
        {

            List<KICEDLicenseInfo> items = new List<KICEDLicenseInfo>();
            // An uninitialized provider returns an empty array.
            if (_initialized)
            {
                lock (_schlussel)
                {
                    for (int i = 0; i < _licClusteredClientConnection.GetLicenseCount(); i++)
                    {
                        LicClientInfo info = _licClusteredClientConnection.GetLicenseInfoFromIndex(i);
                        // Only the six listed features are reported; every other license on the
                        // server is skipped.
                        switch ((eKICEDFeatures)info.ID)
                        {
                            case eKICEDFeatures.PreMemoryConversion:
                            case eKICEDFeatures.PostMemoryConversion:
                            case eKICEDFeatures.PreReformat:
                            case eKICEDFeatures.PostReformat:
                            case eKICEDFeatures.DeleteTableLevel:
                            case eKICEDFeatures.SplitPDF:
                                KICEDLicenseInfo item = new KICEDLicenseInfo();
                                item.ID = info.ID;
                                item.Name = info.Name;
                                item.CountCurrent = info.FeatureCountCurrent;
                                item.CountMax = info.FeatureCountMax;
                                items.Add(item);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return items.ToArray();

        }
    }

    /// <summary>
    /// License information for a single feature
    /// </summary>
    public class KICEDLicenseInfo
    {
        /// <summary>
        /// Plain data holder filled by GetLicenseInfo; CountCurrent and CountMax come from the
        /// server's current and maximum feature counts.
        /// </summary>
        private int iD;
        private string name;
        private int countMax;
        private int countCurrent;

        public int ID { get { return iD; } set { iD = value; } }
        public string Name { get { return name; } set { name = value; } }
        public int CountMax { get { return countMax; } set { countMax = value; } }
        public int CountCurrent { get { return countCurrent; } set { countCurrent = value; } }
    }

    /// <summary>
    /// A feature object is used to keep track for the requested and committed licenses
    /// </summary>
    public class KICEDFeature
    {
        /// <summary>
        /// Connection holds the host part of the reserving URL, or an empty string when that URL
        /// could not be parsed.
        /// </summary>
        private string connection = string.Empty;
        private Int32 id;
        /// <summary>
        /// featureCount is a bool and backs the Licensed property; it is set by commits, while
        /// requested is set by reservations.
        /// </summary>
        private bool featureCount;
        private bool requested;

        public Int32 ID { get { return id; } set { id = value; } }
        public bool Licensed { get { return featureCount; } set { featureCount = value; } }
        public bool Requested { get { return requested; } set { requested = value; } }
        public string Connection { get { return connection; } set { connection = value; } }
    }
}
