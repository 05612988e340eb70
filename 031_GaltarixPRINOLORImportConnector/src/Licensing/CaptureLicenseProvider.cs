/*
 * Meters one volume license, with the fixed ID 211, over a single license client connection. The
 * constructor sets up the assembly resolver and then initializes: it opens the connection and
 * reads the volume license; if that fails and the client reports evaluation mode, the provider
 * switches to evaluation handling. Callers reserve a unit before work and then either commit it,
 * which consumes one unit on the server, or roll it back. Reservations are counted against a
 * locally cached remaining volume, so concurrent reservations cannot exceed what the server last
 * reported. A failed reservation or a failed decrement reinitializes the connection, and the
 * feature-license members do nothing.
 */
using System;
using Xml = System.Xml;
using Galtarix.ASBU.ACLicClnt;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    /// <summary>
    /// Capture license provider
    /// </summary>
    internal class CaptureLicenseProvider : ILicenseProvider, IDisposable
    {
        // license constants
        private const int LICENSE_ID = 211;
        /// <summary>
        /// Evaluated once per instance from the brand registry; InitVolumeLicense renames the
        /// server-side license to this text when the names differ.
        /// </summary>
        private string LICENSE_NAME = BrandProviderRegistry.Instance().GetLicenseDisplayName();

        // license counters
        private int challenge = 0;
        /// <summary>
        /// Both counters are static, so every instance of this class shares them. _remainingVolume
        /// caches the server's available volume, and _reserved counts reservations not yet
        /// committed or rolled back; the units free for a new reservation are _remainingVolume
        /// minus _reserved.
        /// </summary>
        private static int _reserved = 0;
        private static int _remainingVolume = 0;

        // license objects
        private LicClientConnection _licClientConnection;
        /// <summary>
        /// Filled by InitVolumeLicense; the shown code reads it only there, for the available
        /// volume and the name check.
        /// </summary>
        private LicClientInfo _license;

        // license state
        private bool _initialized = false;
        /// <summary>
        /// Lock object for the reserve, commit and rollback paths, so that reading and updating the
        /// counters happen as one step.
        /// </summary>
        private object _schlussel = new Object();
        private Galtarix.Common.DORVOLINLog.Logger _logger =
            Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(CaptureLicenseProvider));
        /// <summary>
        /// Selects the logger for init failures: the first failure goes to the Ex logger with an
        /// event ID, later ones go to the regular logger, until a successful init or check resets
        /// the flag to false.
        /// </summary>
        private bool _invalidLicenseLogged = false;
        /// <summary>
        /// Set only when the volume license lookup fails and the client reports evaluation mode;
        /// every public method with a mode branch then takes its evaluation path.
        /// </summary>
        private bool _isEvalLicense = false;  // Is eval license?


        /// <summary>
        /// The constructor does not throw on license problems, because InitLicense catches every
        /// exception and leaves _initialized false; callers must check IsLicenseOk.
        /// </summary>
        public CaptureLicenseProvider()
        {
            GARDANIXBinaryResolver.InitializeAssemblyLoader();
            InitLicense();
        }


        /// <summary>
        /// Initializes ACLicClnt connection
        /// </summary>
        private void InitLicense()
        {
            try
            {
                // Any exception from here to the end of the try block, including from the expiry
                // and background checks, marks the provider as uninitialized.
                _licClientConnection = new LicClientConnection();
                _licClientConnection.Init();

                // check for eval license; if not found and eval license, init would
                // have thrown an exception
                if (!InitVolumeLicense())
                {
                    // Evaluation mode is checked only when the volume license could not be read; a
                    // readable volume license always means volume mode.
                    if (_licClientConnection.IsEvaluationMode())
                    {
                        _isEvalLicense = true;
                        LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Initializing license in evaluation mode ...");
                    }
                }
                CheckExpirationWarning();
                // Rethrows an error the client recorded in its background work, so a connection
                // that opened but is failing still counts as a failed init.
                _licClientConnection.CheckForBackgroundException();
                _initialized = true;
                _invalidLicenseLogged = false;
            }
            catch (Exception e)
            {
                _initialized = false;
                // The first failure is written to the Ex logger with an event ID; after that,
                // repeated reinit failures (for example one per reservation attempt) go only to
                // the regular log.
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

        /// <summary>
        /// Initializes licensing based on volume license
        /// </summary>
        private bool InitVolumeLicense()
        {
            try
            {
                _license = _licClientConnection.GetLicenseInfoFromID(LICENSE_ID);
                // Seeds the shared cache from the server; each reinit, including the one after a
                // failed decrement, refreshes it here.
                _remainingVolume = _license.GetAvailableVolume();

                // make eval code compatible with official licensing
                if (_license.Name != LICENSE_NAME)
                {
                    // Keeps the name stored on the server matching LICENSE_NAME.
                    _licClientConnection.SetLicenseName(LICENSE_ID, LICENSE_NAME);
                }
                return true;
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Volume license not found.", e);
                // Returning false, rather than throwing, lets InitLicense fall back to the
                // evaluation-mode check.
                return false;
            }
        }

        /// <summary>
        /// Logs a warning if the license is about to expire.
        /// </summary>
        private void CheckExpirationWarning()
        {
            // A null or empty result means nothing is due to expire. Because this also runs in
            // HasLicenses and IsEvalLicenseOk, the warning is logged again on every reservation
            // while it applies.
            string expirationWarning = _licClientConnection.GetExpireSoonWarning();

            if (!string.IsNullOrEmpty(expirationWarning))
            {
                LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(),
                        "Galtarix Import Connector – Electronic Documents license expires soon." + expirationWarning,
                        EventLogID.TCM_AEF_LICENSE_EXPIRES_SOON_WARNING);
            }
        }

        /// <summary>
        /// Decrements the remaining volume license and logs an error if this fails,
        /// then tries to reinitialize the license.
        /// </summary>
        private void DecrementVolume()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "DecrementVolume");
            // With a cached volume of zero no server call is made; CommitLicense still lowers
            // _reserved afterwards.
            if (_remainingVolume > 0)
            {
                try
                {
                    LogRegistry.GetLoggerInstance().LogDebug(GetType(),
                        "Decrementing volume license.");

                    // The server's answer becomes the new cache value. For example, a cache of 10
                    // with the server reporting 9 after use sets _remainingVolume to 9.
                    _remainingVolume = _licClientConnection.UseVolumeLicense(LICENSE_ID,
                        1, ref challenge);

                    LogRegistry.GetLoggerInstance().LogDebug(GetType(),
                        "Volume license decremented. Remaining={0}", _remainingVolume.ToString());
                }
                catch (Exception e)
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(),
                        "Cannot decrement volume license.", e);
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                        "Trying to reinitialize license ...");

                    // Reinit rereads the volume from the server, so the cache is corrected even
                    // though this unit's decrement failed.
                    InitLicense();
                }
            }

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "DecrementVolume");
        }
        /// <summary>
        /// Returns true if any volume licenses are available
        /// </summary>
        private bool HasLicenses()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "HasLicenses");
            try
            {
                // A pending background error fails the check before the counters are looked at.
                _licClientConnection.CheckForBackgroundException();
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "License error:", e);
                return false;
            }

            CheckExpirationWarning();
            LogRegistry.GetLoggerInstance().LogDebug(GetType(),
                "Available={0}", _remainingVolume.ToString());
            LogRegistry.GetLoggerInstance().LogDebug(GetType(),
                "Reserved={0}", _reserved.ToString());

            // Example: remaining 5, reserved 4 gives 1 > 0, so true; with reserved 5 the result is
            // 0, so false.
            bool bResult = (_remainingVolume - _reserved) > 0;
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "HasLicenses");
            if (bResult)
            {
                // A success re-arms first-failure logging, so a later init failure goes to the Ex
                // logger again.
                _invalidLicenseLogged = false;
            }
            return bResult;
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
                _licClientConnection.CheckForBackgroundException();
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
            // Volume mode needs a positive cached volume, and outstanding reservations are ignored
            // here; evaluation mode needs only a successful init.
            return _initialized && (_isEvalLicense || _remainingVolume > 0);
        }

        /// <summary>
        /// Reserves license
        /// </summary>
        public bool ReserveLicense()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "ReserveLicense");
            // The evaluation path never touches the counters, so commit and rollback have nothing
            // to undo for it.
            if (_isEvalLicense)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), 
                    "Operating in evaluation license mode ...");

                if (!IsEvalLicenseOk())
                {
                    // Reinitializes before returning false, so a later call may find the license
                    // working again.
                    lock (_schlussel)
                    {
                        InitLicense();
                    }
                    return false;
                }
                return true;
            }

            // Holding the lock across HasLicenses and the increment stops two callers from both
            // taking the last free unit.
            lock (_schlussel)
            {
                if (HasLicenses())
                {
                    _reserved++;
                    LogRegistry.GetLoggerInstance().LogDebug(GetType(),
                        "License reserved. Currently reserved={0}", _reserved.ToString());
                    LogRegistry.GetLoggerInstance().DebugExit(GetType(), "ReserveLicense");
                    return (true);
                }
                else
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(),
                        "Could not reserve license. No available licenses.");
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                        "Trying to reinitialize license ...");

                    // Monitor locks are re-entrant for the owning thread, so taking _schlussel
                    // again inside the outer lock does not block.
                    lock (_schlussel)
                    {
                        InitLicense();
                    }
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "ReserveLicense");
            return false;
        }

        /// <summary>
        /// Commits license
        /// </summary>
        public bool CommitLicense()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "CommitLicense");
            // Evaluation commits consume nothing and always succeed.
            if (_isEvalLicense)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Operating in evaluation license mode ...");
                return true;
            }

            lock (_schlussel)
            {
                // The server decrement comes before lowering _reserved. _reserved is lowered even
                // when DecrementVolume skipped the call or failed, so a commit always releases its
                // reservation.
                DecrementVolume();
                _reserved--;
                LogRegistry.GetLoggerInstance().LogDebug(GetType(), 
                    "Reserved decremented. Currently reserved={0}", _reserved.ToString());
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "CommitLicense");
            return true;
        }

        /// <summary>
        /// Rolls back reserved license
        /// </summary>
        public bool RollbackReservedLicense()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "RollbackReservedLicense");
            if (_isEvalLicense)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Operating in evaluation license mode ...");
                return true;
            }

            lock (_schlussel)
            {
                // The guard keeps _reserved from going below zero when rollbacks outnumber
                // reservations.
                if (_reserved > 0)
                {
                    _reserved--;
                    LogRegistry.GetLoggerInstance().LogDebug(GetType(),
                        "Reserved rolled back. Currently reserved={0}", _reserved.ToString());
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "RollbackReservedLicense");
            return true;
        }

        /// <summary>
        /// Returns true if the license is an evaluation license
        /// </summary>
        public bool IsEvalLicense
        {
            get { return _isEvalLicense; }
        }

        /// <summary>
        /// This provider meters only the volume license; each feature-license member reports
        /// success or does nothing.
        /// </summary>
        public bool ReserveFeatureLicense(string connection, eKICEDFeatures featureID)
        {
            // not implemented
            return true;
        }

        public bool IsFeatureLicenseOk(string connection, eKICEDFeatures feature)
        {
            // not implemented
            return (true);
        }

        public bool CommitFeatureLicenses()
        {
            return true;
        }

        public void RollbackFeatureLicenses()
        {
            // not implemented
        }

        public void InitLicense(string stationID)
        {
        }

        public void ResetFeatureLicenses()
        {

        }
        /// <summary>
        /// Always returns an empty array.
        /// </summary>
        public KICEDLicenseInfo[] GetLicenseInfo()

        {
            System.Collections.Generic.List<KICEDLicenseInfo> items = new System.Collections.Generic.List<KICEDLicenseInfo>();
            return items.ToArray();
        }
        #region IDisposable Members
        public void Dispose()
        {
            // Releases the client connection created in InitLicense.
            _licClientConnection.Dispose();   
        }

          

        #endregion
    }
}
