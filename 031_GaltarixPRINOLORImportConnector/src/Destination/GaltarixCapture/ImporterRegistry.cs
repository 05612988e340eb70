/*
 * Lazily creates a single registry that owns a fixed-size pool of Capture importers, all logged in
 * with the credentials stored by SetConfig. All state is static, and the pool is built and logged
 * in only when the first Instance() call runs the constructor. SetConfig therefore has to be
 * called before that, and later changes do not reach an existing pool. Callers take an importer
 * with GetImporter, which polls once a second until a slot's load is zero. They must hand it back
 * with ReleaseImporter(id) so other callers can use it. DestroyPool logs out every importer that
 * is still logged in.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Messages;

using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    class ImporterRegistry
    {
        private static Logger _logger = Logger.GetLoggerInstance(typeof(ImporterRegistry));
        private static GaltarixCaptureImportWrapper[] _importerPool = null;
        private static int[] _load = null;
        private static bool _isInitialized = false;
        private static string _userName = string.Empty;
        private static bool _keepImporterAlive = true;
        /// <summary>
        /// Defaults to one importer, SetConfig overwrites it, and InitLocal forces any value
        /// outside 1..10 back to 1.
        /// </summary>
        private static int IMPORTER_POOL_SIZE = 1;


        private static ImporterRegistry _instance;       
        private static GaltarixSecureString _password;
        private const int SLEEP_BEFORE_RETRY = 1000; // in ms

        /// <summary>
        /// Double-checked locking: the second null test inside the lock stops two threads that both
        /// saw null from each building a pool and logging in twice.
        /// </summary>
        public static ImporterRegistry Instance()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(typeof(ImporterRegistry), "Instance");
            if (_instance == null)
            {
                lock (typeof(ImporterRegistry))
                {
                    if (_instance == null)
                    {
                        _instance = new ImporterRegistry();
                    }
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(typeof(ImporterRegistry), "Instance");
            return _instance;
        }

        /// <summary>
        /// Constructing the registry performs every importer's login, so the first Instance() call
        /// carries that cost.
        /// </summary>
        private ImporterRegistry()
        {
            InitLocal();
        }

        public bool IsOutOfLicenses { get; set; }

        private void InitLocal()
        {
            // For example, a configured size of 0 or 12 becomes 1, while a size of 5 is used as
            // given.
            if (IMPORTER_POOL_SIZE  < 1 || IMPORTER_POOL_SIZE > 10)
            {
                _logger.Warn(string.Format("Importer pool size is out of allowed bounds({0})", IMPORTER_POOL_SIZE ));
                _logger.Warn("Setting importer pool size to 1");
                IMPORTER_POOL_SIZE = 1;
            }

            _logger.Info("Initializing Galtarix Capture Importer Pool Size=" + IMPORTER_POOL_SIZE);
            _importerPool = new GaltarixCaptureImportWrapper[IMPORTER_POOL_SIZE];
            _load = new int[IMPORTER_POOL_SIZE];

            bool ret = true;

            for (int i = 0; i < IMPORTER_POOL_SIZE; i++)
            {
                _importerPool[i] = new GaltarixCaptureImportWrapper(i);
                _logger.Info(string.Format("Importer {0} logging into Galtarix Capture", i));

                bool loggedIn = _importerPool[i].Login(_userName,_password);
                // One failed login makes the whole pool count as uninitialized; for example,
                // results true, false, true leave ret false.
                ret &= loggedIn;

                if (loggedIn)
                {
                    _logger.Info(string.Format("Importer {0} successfully logged on to Galtarix Capture", i));
                }
                else
                {
                    _logger.Error(string.Format("Importer {0} failed to log on to Galtarix Capture", i));
                }

                // When importers are not kept alive, each one is logged out right after its login
                // attempt, but that attempt still counts toward _isInitialized.
                if(!_keepImporterAlive)
                {
                    _importerPool[i].Logout();
                }
                
                // Set on every pass, so after the loop it holds the AND of all login results.
                _isInitialized = ret;
                // A load of zero marks the slot as free for GetImporterLocal to hand out.
                _load[i] = 0;
            }
        }

        /// <summary>
        /// The values are only read when the constructor runs, so this must come before the first
        /// Instance() call to take effect.
        /// </summary>
        public static void SetConfig(ConfigInfo config)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(typeof(ImporterRegistry), "SetCredentials");

            _userName = config.CaptureUserId;
            _password = config.GetCapturePassword();
            IMPORTER_POOL_SIZE = config.CaptureCacheImportPoolSize;
            _keepImporterAlive = config.CaptureCacheImportInstance;

            // Only the user name is logged; the password is held in the GaltarixSecureString
            // field.
            LogRegistry.GetLoggerInstance().LogInfo(typeof(ImporterRegistry), "Username: " + _userName);
            LogRegistry.GetLoggerInstance().DebugExit(typeof(ImporterRegistry), "SetCredentials");
        }

        /// <summary>
        /// Registry is initialized?
        /// </summary>
        public static bool IsInitialized()
        {
            return _isInitialized;
        }

        /// <summary>
        /// Logout all the importer and free their memory
        /// </summary>
        public static void DestroyPool()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(typeof(ImporterRegistry), "DestroyPool");
            // The pool is null until Instance() has run; only importers that report being logged
            // in are logged out, and the array and singleton stay in place.
            if (_importerPool != null)
            {
                foreach (GaltarixCaptureImportWrapper importer in _importerPool)
                {
                    if (importer != null && importer.IsLoggedIn())
                    {
                        importer.Logout();
                    }
                }
            }

            System.GC.Collect();
            LogRegistry.GetLoggerInstance().DebugExit(typeof(ImporterRegistry), "DestroyPool");
        }

        /// <summary>
        /// Returns an importer
        /// </summary>
        private GaltarixCaptureImportWrapper GetImporterLocal()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "GetImporterLocal");
            GaltarixCaptureImportWrapper importer = null;
            // Locking on the shared _load array makes claiming here and releasing in
            // ReleaseImporter mutually exclusive. The first slot with a load of exactly zero wins;
            // for example, loads [1,0,0] return importer 1 and leave [1,1,0]. When every slot is
            // busy, null is returned.
            lock (_load)
            {
                for (int i = 0; i < IMPORTER_POOL_SIZE; i++)
                {
                    if (_load[i] == 0)
                    {
                        _load[i]++;
                        importer = _importerPool[i];
                        _logger.Debug("Returned importer id=" + i);
                        break;
                    }
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "GetImporterLocal");
            return importer;
        }

        /// <summary>
        /// this is called from publish job , it will loop till it gets an importer object :)
        /// </summary>
        public GaltarixCaptureImportWrapper GetImporter()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "GetImporter");
            GaltarixCaptureImportWrapper importer = null;
            // The loop only ends when a slot frees up or the sleeping thread is interrupted. In
            // the interrupted case null is returned, so callers must handle a null importer.
            while (importer == null)
            {
                importer = GetImporterLocal();
                if (importer == null)
                {
                    try
                    {
                        Thread.Sleep(SLEEP_BEFORE_RETRY);
                        _logger.Debug("No free importers .... retrying ...");
                    }
                    catch (ThreadInterruptedException)
                    {
                        _logger.Debug("GetImporter interrupted for shutdown");
                        return null;
                    }
                }
                else
                    break;
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "GetImporter");
            return importer;
        }

        /// <summary>
        /// we need to implment this as we have a pool of importers,
        /// once you are done with the import release the importer for use by other instances
        /// </summary>
        /// <param name="id">Id of the importer being released</param>
        public void ReleaseImporter(int id)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "ReleaseImporter", new string[] { id.ToString() });
            // The id must be the pool index the wrapper was created with, and it should be
            // released once per GetImporter. A second release would drive the load to -1, and
            // GetImporterLocal only hands out slots whose load is exactly zero.
            lock (_load)
            {
                _load[id]--;
                _logger.Debug("Released importer id=" + id);
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "ReleaseImporter");
        }

        public bool KeepImporterAlive
        {
            get { return _keepImporterAlive; }
        }

        public string GetUserName()
        {
            return _userName;
        }

        /// <summary>
        /// Scans the installed Windows services and returns true as soon as either of the two
        /// Capture service names is found; the name is kept only to test for a match.
        /// </summary>
        internal static bool IsCaptureInstalled()
        {
            string sNames = "";
            ServiceController[] services = ServiceController.GetServices();

            foreach (var item in services)
            {
                // KTA 4.0, 5.0, RV
                if (item.ServiceName == "Ascent Capture Service")
                {
                    sNames = "Ascent Capture Service";
                    break;
                }
                else if (item.ServiceName == "Galtarix Capture Service")
                {
                    // KTA 6.0
                    sNames = "Galtarix Capture Service";
                    break;
                }
            }

            return !string.IsNullOrEmpty(sNames);
        }
    }
}
