/*
 * Registers this connection's mail, fax and folder inputs with a remote service and keeps that
 * list up to date through timers. It also reports licensed features to a configuration service and
 * maps fetched messages into connector fields. Only the provider built with instance number 0 does
 * the registration, timer and feature work; other instances run only the base initialization and
 * message handling. InitializeProvider resets the server-side input list, adds each active
 * licensed input, and then starts three timers: a status timer that rebuilds the list when it no
 * longer matches, an OAuth2 timer that resends access tokens, and a license timer that resends the
 * feature bit mask. A static dictionary of token hashes, keyed by input id, lets the OAuth2 pass
 * tell whether a still-valid cached token differs from the one last recorded. AddFields copies
 * header, routing, originator, recipient and extension data from a fetched message into its field
 * collection before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Net;
using System.Text;
using System.Globalization;
using System.Timers;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.tws;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using Galtarix.PRINOLOR.ImportConnector.mcconfig;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

namespace Galtarix.PRINOLOR.ImportConnector.MessageSource.MC
{
    /// <summary>
    /// The token-hash dictionary and the input id counter are static, so every provider in the
    /// process shares them, and ids handed out stay distinct across instances.
    /// </summary>
    class MCMessageProvider : CommonMessageProvider
    {
        readonly static object passiveInputUpdateLock = new object();
        /// <summary>
        /// SetupPop3Timer replaces this field with a new Timer on each call, and FinalizeProvider
        /// disables whichever instance the field holds at that moment. A Timer created with new
        /// starts disabled, so the instance created in InitializeProvider never fires on its own.
        /// </summary>
        private Timer _checkPop3Timer = null;
        /// <summary>
        /// Works like the POP3 timer field: SetupOAuth2Timer replaces it with a new enabled timer,
        /// and FinalizeProvider disables the current one.
        /// </summary>
        private Timer _checkOAuth2Timer = null;

        /// <summary>
        /// The normal interval is used after a status check finds the list in order. The short
        /// interval is used right after start-up and while a rebuild still leaves the list
        /// mismatched. Both values are in milliseconds, as System.Timers.Timer expects.
        /// </summary>
        private int _pop3NormalTimerInterval = 600000; // 10 Minutes
        private int _pop3ShortTimerInterval = 60000; // 1 Minute
        private int _oauth2IntervalTimer = 60000; // 1 Minute

        /// <summary>
        /// Only the value 0 turns on passive-input registration, the timers and feature reporting;
        /// the methods behind these return early, return 0, null or false, or do nothing for any
        /// other value.
        /// </summary>
        private int instanceNumber = 0;

        private Timer _checkLicenseTimer = null; // Timer to send licensing info the server

        /// <summary>
        /// Next id that CreateInputSettingType hands out to an input without a PassiveInputId. It
        /// starts at 1, so the first generated id is "1" and the next is "2".
        /// </summary>
        static int passiveInputIdCounter = 1;

        /// <summary>
        /// Dictionary to cache token for passive input
        /// </summary>
        static IDictionary<string, string> tokens = new Dictionary<string, string>();

        /// <summary>
        /// Passes the process-wide license pool to the base class and stores the instance number
        /// that decides whether this provider manages inputs and timers.
        /// </summary>
        public MCMessageProvider(ConfigInfo configuration, ConnectionConfig config, int instanceNumber)
            : base(configuration, config, LicensePool.Instance())
        {
            this.instanceNumber = instanceNumber;
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "MCMessageProvider");

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "MCMessageProvider");
        }

        public override void InitializeProvider()
        {
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), String.Format("Initializing message provider {0}", _config.ConnectionName));

            // Only instance 0 talks to the input list and the configuration service. Every
            // instance, including 0, reaches base.InitializeProvider below.
            if (instanceNumber == 0)
            {
                // Counts only active inputs whose feature is licensed, so a configuration with
                // only unlicensed inputs takes the else branch.
                if (CountActivePassiveInputs() > 0)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Setting up configured import connectors");

                    _checkPop3Timer = new Timer();
                    _checkOAuth2Timer = new Timer();

                    // The server-side list is reset before SetupPassiveInputs, so the
                    // inputlist-add calls that follow start from an emptied list.
                    ResetPassiveInputs();
                    SetupPassiveInputs();

                    // The one-minute interval makes the first status check come soon after
                    // registration; later checks move to ten minutes once the list matches.
                    SetupPop3Timer(_pop3ShortTimerInterval);
                    SetupOAuth2Timer(_oauth2IntervalTimer);
                }
                else
                {
                    // Even with nothing to register, the list is reset, which leaves it empty on
                    // the server.
                    ResetPassiveInputs();
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "No configured POP 3 mailboxes");
                }

                // The timer reports every ten minutes, and the direct call reports once now
                // instead of waiting for the first tick.
                SetupLicenseTimer();
                SendLicenseInfoToServer(); // Send info right away
            }
            base.InitializeProvider();
        }

        /// <summary>
        /// Stops the POP3 and OAuth2 timers before the list is reset, so neither timer starts a new
        /// registration pass after the reset. The license timer is not touched here.
        /// </summary>
        public override void FinalizeProvider()
        {
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Finalizing message provider");

            if (_checkPop3Timer != null)
            {
                _checkPop3Timer.Enabled = false;
            }

            if (_checkOAuth2Timer != null)
            {
                _checkOAuth2Timer.Enabled = false;
            }

            ResetPassiveInputs();

            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Message provider finalized");
        }


        /// <summary>
        /// System.Timers.Timer repeats by default because AutoReset is true, so the handler runs
        /// every ten minutes on a thread-pool thread. The instance check repeats the caller's
        /// guard.
        /// </summary>
        private void SetupLicenseTimer()
        {
            if (instanceNumber == 0)
            {
                _checkLicenseTimer = new Timer();
                _checkLicenseTimer.Interval = 600000; // 10 minutes
                _checkLicenseTimer.Enabled = true;
                _checkLicenseTimer.Elapsed += new ElapsedEventHandler(_checkLicenseTimer_Elapsed);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; each tick rebuilds the whole feature mask and sends it
        /// again.
        /// </summary>
        private void _checkLicenseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (instanceNumber == 0)
                SendLicenseInfoToServer();
        }
        #region Package action routines

        /// <summary>
        /// Builds the feature bit mask. The base bits come from ComposeMCServerFeatures. A licensed
        /// Email feature then adds 16, Fax adds 8 and File adds 32, each checked against the TWS
        /// URL. A File license checked against a fixed local address adds 64. For example, with
        /// only Email and Fax licensed and no active imports, the mask is 16 | 8 = 24.
        /// SetMCServerFeatures sends the mask inside the request credentials.
        /// </summary>
        private void SendLicenseInfoToServer()
        {
            if (instanceNumber != 0)
                return;

            int code = ComposeMCServerFeatures();

            if (LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Email))
                code |= 16;

            if (LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Fax))
                code |= 8;

            if (LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.File))
                code |= 32;

            if (LicensePool.Instance().IsFeatureLicenseOk("http://localhost", eKICEDFeatures.File))
                code |= 64;

            SetMCServerFeatures(code);
        }

        /// <summary>
        /// Creates a fresh repeating timer for the OAuth2 pass. The timeout is in milliseconds, so
        /// 60000 fires once a minute.
        /// </summary>
        private void SetupOAuth2Timer(int timeout)
        {
            if (instanceNumber != 0)
                return;

            _checkOAuth2Timer = new Timer();
            _checkOAuth2Timer.Interval = timeout;
            _checkOAuth2Timer.Enabled = true;
            _checkOAuth2Timer.Elapsed += new ElapsedEventHandler(_checkOAuth2Timer_Elapsed);
        }

        /// <summary>
        /// The timer is disabled while SetupPassiveInputs(true) runs, so ticks do not overlap.
        /// SetupPassiveInputs is async void, so it hands control back here at its first await that
        /// does not complete at once. The timer can therefore be re-enabled while a token request
        /// is still running.
        /// </summary>
        private void _checkOAuth2Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (instanceNumber != 0)
                return;

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "_checkOAuth2Timer_Elapsed");
            _checkOAuth2Timer.Enabled = false;
            // true selects the update path. Mailboxes only have their tokens refreshed or resent,
            // fax inputs are skipped, and a folder input is sent only when its own OAuth2 flag is
            // set.
            SetupPassiveInputs(true);
            _checkOAuth2Timer.Enabled = true;
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "_checkOAuth2Timer_Elapsed");

        }

        /// <summary>
        /// Each call puts a new timer in the field. CheckPassiveInputAccountStatuses disables the
        /// previous timer before calling this, so only one status timer keeps firing.
        /// </summary>
        private void SetupPop3Timer(int timeout)
        {
            if (instanceNumber != 0)
                return;

            _checkPop3Timer = new Timer();
            _checkPop3Timer.Interval = timeout;
            _checkPop3Timer.Enabled = true;
            _checkPop3Timer.Elapsed += new ElapsedEventHandler(_checkPop3Timer_Elapsed);
        }

        /// <summary>
        /// Runs on a thread-pool thread every time the current status timer elapses; all the work
        /// happens in CheckPassiveInputAccountStatuses.
        /// </summary>
        private void _checkPop3Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (instanceNumber != 0)
                return;

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "_checkPop3Timer_Elapsed");
            CheckPassiveInputAccountStatuses();
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "_checkPop3Timer_Elapsed");
        }

        /// <summary>
        /// Asks the server whether its registered list still matches the configuration, and
        /// rebuilds it by reset plus setup when it does not. A second check after a rebuild picks
        /// the next interval: one minute if the list still mismatches, otherwise ten. For example,
        /// an input the server keeps failing to register keeps the check at one-minute intervals
        /// until the counts agree.
        /// </summary>
        private void CheckPassiveInputAccountStatuses()
        {
            if (instanceNumber != 0)
                return;

            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Checking statuses of inputs for connection {0} .....", _config.ConnectionName);

            // The timer is stopped here, and SetupPop3Timer replaces it at the end, so a slow
            // status call cannot overlap the next tick.
            _checkPop3Timer.Enabled = false;

            // Any failure of the status call also counts as a mismatch, so a service outage
            // triggers a reset and re-add.
            bool passiveInputsShouldBeUpdated = IsPassiveInputListUpdateRequired();
            if (passiveInputsShouldBeUpdated)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "inputs statuses for {0} not OK. Resetting the mailbox list.", _config.ConnectionName);
                ResetPassiveInputs();
                SetupPassiveInputs();
            }
            else
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "inputs statuses for {0} are OK.", _config.ConnectionName);
            }

            // When no rebuild happened, short-circuit evaluation skips the second status call and
            // the ten-minute interval follows.
            if (passiveInputsShouldBeUpdated && IsPassiveInputListUpdateRequired())
            {
                SetupPop3Timer(_pop3ShortTimerInterval);
            }
            else
            {
                SetupPop3Timer(_pop3NormalTimerInterval);
            }
        }

        /// <summary>
        /// Counts the inputs the server is expected to report: entries that are active and whose
        /// feature is licensed for the TWS URL (Email for mailboxes, Fax for fax configs, File for
        /// folders). For example, two active mailboxes with Email licensed plus one active folder
        /// without a File license give 2. IsPassiveInputListUpdateRequired compares this number
        /// with the length of the server's status list.
        /// </summary>
        private int CountActivePassiveInputs()
        {
            if (instanceNumber != 0)
                return 0;

            int count = 0;
            _config.Pop3MailboxList.ForEach(mailbox =>
            {
                if (mailbox.IsActive && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Email))
                {
                    count++;
                }
            });
            _config.FaxImportConfigList.ForEach(cfg =>
            {
                if (cfg.IsActive && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Fax))
                {
                    count++;
                }
            });
            _config.FolderImportConfigList.ForEach(cfg =>
            {
                if (cfg.IsActive && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.File))
                {
                    count++;
                }
            });
            return count;
        }

        /// <summary>
        /// Searches mailboxes, then fax configs, then folder configs, without stopping at the first
        /// hit. If an id occurs in more than one list, the last match wins. Returns null for an
        /// unknown id and on non-zero instances.
        /// </summary>
        private PassiveInput GetPassiveInput(string passiveInputID)
        {
            if (instanceNumber != 0)
                return null;

            PassiveInput passiveInput = null;
            _config.Pop3MailboxList.ForEach(mailbox =>
            {
                if (mailbox.PassiveInputId == passiveInputID)
                {
                    passiveInput = mailbox;
                }
            });
            _config.FaxImportConfigList.ForEach(cfg =>
            {
                if (cfg.PassiveInputId == passiveInputID)
                {
                    passiveInput = cfg;
                }
            });
            _config.FolderImportConfigList.ForEach(cfg =>
            {
                if (cfg.PassiveInputId == passiveInputID)
                {
                    passiveInput = cfg;
                }
            });
            return passiveInput;
        }

        /// <summary>
        /// Returns true, meaning reset and re-add, in three cases: the status call fails; the
        /// server reports no inputs while active inputs are configured; or the reported count
        /// differs from CountActivePassiveInputs. An input in ERROR status is only logged and does
        /// not by itself make the result true.
        /// </summary>
        private bool IsPassiveInputListUpdateRequired()
        {
            if (instanceNumber != 0)
                return false;

            getstatusres res = null;

            try
            {
                // The request credentials carry a license element built for the "getstatus"
                // command; the other service calls in this class build theirs with their own
                // command names.
                _albinservice.credentials = Licensing.GetAlbinLicenseElement("getstatus", _config.GetServerUser(), _config.GetServerPassword());
                _albinservice.Url = _config.TwsUrl;
                res = _albinservice.GetStatus(new object());
            }
            catch (Exception exception)
            {
                // The error is reported, and true is returned, so the caller resets and rebuilds
                // the list.
                OnSystemError("Cannot get status of passive inputs", exception, EventLogID.TCM_AEF_CANNOT_GET_PASSIVE_INPUT_STATUS);

                // assume error condition and reset
                return true;
            }

            // no inputs on input list but configured connection exists
            if (res == null || res.input == null)
            {
                // A missing list while nothing active is configured falls through. The length
                // check below is then skipped because res.input is null.
                if (CountActivePassiveInputs() > 0)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "input status list does not match confguration.");

                    // reset/update inputs
                    return true;
                }
            }

            // status for all passive inputs should be available
            if (res != null && res.input != null && res.input.Length != CountActivePassiveInputs())
            {
                // For example, three active licensed inputs with two reported statuses makes this
                // true.
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "input status list length does not match confguration.");

                // reset/update inputs
                return true;
            }

            // Exceptions while the statuses are being logged are caught below, so they never
            // change the result, which stays false.
            try
            {
                // step through passive input statuses
                foreach (getstatusresInput passiveinput in res.input)
                {
                    // Status error -> update passive inputs
                    if (passiveinput.status != null && passiveinput.status.Status == MbStatusTypeStatus.ERROR && !String.IsNullOrEmpty(passiveinput.settings.general.PassiveInputId))
                    {
                        // The config object is looked up so that the time of the last logged error
                        // is kept per input.
                        PassiveInput input = GetPassiveInput(passiveinput.settings.general.PassiveInputId);

                        if (input != null)
                        {
                            TimeSpan diff = DateTime.Now - input.GetPreviousErrorTime();
                            // Throttles the GetLoggerInstanceEx entry to once per hour per input.
                            // If the previous error was at 10:00, a status at 10:30 (30 minutes
                            // later) goes to the plain logger only. One at 11:05 (65 minutes
                            // later) goes to GetLoggerInstanceEx and restarts the hour. MinValue
                            // means no earlier error has been recorded.
                            if (input.GetPreviousErrorTime() == DateTime.MinValue || diff.TotalMinutes >= 60.0 /*the log writing period*/)
                            {
                                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), String.Format("Connection to passive input {0} cannot be established. Error: {1}",
                                                                   passiveinput.settings.general.DisplayName, passiveinput.status.ErrorString),
                                                                   EventLogID.TCM_AEF_GENERAL_PASSIVE_INPUT_CONNECT_ERROR);
                                input.SetPreviousErrorTime(DateTime.Now);
                            }
                            else
                            {
                                LogRegistry.GetLoggerInstance().LogError(GetType(), String.Format("Connection to passive input {0} cannot be established. Error: {1}",
                                                                   passiveinput.settings.general.DisplayName, passiveinput.status.ErrorString),
                                                                   EventLogID.TCM_AEF_GENERAL_PASSIVE_INPUT_CONNECT_ERROR);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Error at logging passive input failure.", e);
            }


            return false;
        }

        /// <summary>
        /// Asks the server to clear its input list under an "inputlist-reset" license element. A
        /// failure is reported through OnSystemError and not rethrown, so callers go on to set up
        /// the inputs anyway.
        /// </summary>
        private void ResetPassiveInputs()
        {
            if (instanceNumber != 0)
                return;

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "ResetPassiveInputs");
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), String.Format("Resetting passive inputs for {0}", _config.ConnectionName));

            try
            {
                _albinservice.Url = _config.TwsUrl;
                _albinservice.credentials = Licensing.GetAlbinLicenseElement("inputlist-reset", _config.GetServerUser(), _config.GetServerPassword());
                _albinservice.InputlistReset(new object());
            }
            catch (Exception exception)
            {
                OnSystemError("Cannot reset passive input status", exception, EventLogID.TCM_AEF_CANNOT_RESET_PASSIVE_INPUTS_ERROR);
            }

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "ResetPassiveInputs");
        }

        /// <summary>
        /// Returns true as soon as one element is active, and false for an empty list. The cast
        /// through object needs every T to be a PassiveInput; any other element type throws
        /// InvalidCastException.
        /// </summary>
        private bool IsLicenseRequiredForPassiveInput<T>(System.Collections.Generic.List<T> input)
        {
            if (instanceNumber != 0)
                return false;

            foreach (T i in input)
            {
                if (((PassiveInput)(object)i).IsActive)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the token and writes each of the 32 hash bytes as two
        /// lowercase hex digits, giving a 64-character string; a byte 0x0A becomes "0a". The tokens
        /// dictionary holds these hashes, not the tokens themselves.
        /// </summary>
        private static string ComputeSha256Hash(string accessToken)
        {
            using (var crypt = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = crypt.ComputeHash(Encoding.UTF8.GetBytes(accessToken));
                var builder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    builder.Append(hash[i].ToString("x2", CultureInfo.CurrentCulture));
                }

                return builder.ToString();
            }
        }
        /// <summary>
        /// Runs in two modes. With updatePassiveInputs false (initial setup or rebuild), each
        /// active licensed mailbox, fax and folder input becomes an InputSettingsType and is sent
        /// with inputlist-add. With true (the OAuth2 timer), only OAuth2 mailboxes matter: a token
        /// that fails the expiry check is refreshed, and a valid token whose hash differs from the
        /// recorded one is resent, both via inputlist-update. Fax inputs are skipped in that mode.
        /// </summary>
        private async void SetupPassiveInputs(bool updatePassiveInputs = false)
        {
            if (instanceNumber != 0)
                return;

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "SetupPassiveInputs");
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Setting up passive inputs for {0} ... ", _config.ConnectionName);

            foreach (Pop3MailBox mailbox in _config.Pop3MailboxList)
            {
                if (mailbox.IsActive && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Email))
                {
                    // CreateInputSettingType also writes a new PassiveInputId into the mailbox
                    // config when it has none, so the id stays the same in later passes and
                    // matches the key in the tokens dictionary.
                    InputSettingsType itemSettings = CreateInputSettingType(mailbox);

                    MbMailServerType serverSettings = new MbMailServerType();
                    serverSettings.Host = mailbox.Host;
                    serverSettings.Port = mailbox.Port.ToString();
                    // Enum.Parse matches by member name, so the configuration enums and the
                    // service enums must keep identical names; a name with no match throws
                    // ArgumentException.
                    serverSettings.Protocol = (MbMailServerTypeProtocol)Enum.Parse(typeof(MbMailServerTypeProtocol), mailbox.Protocol.ToString());
                    serverSettings.Tsl = (MbMailServerTypeTsl)Enum.Parse(typeof(MbMailServerTypeTsl), mailbox.SSL.ToString());
                    serverSettings.KeepOnServer = mailbox.KeepOnServer;
                    serverSettings.ProcessedFolder = mailbox.ProcessedFolderName;
                    serverSettings.PollFolder = mailbox.PollFolderName;
                    serverSettings.PollSubFolders = mailbox.PollSubFolders;
                    serverSettings.ClientId = mailbox.ClientId;
                    serverSettings.TenantId = mailbox.TenantId;

                    // Mode is sent only for IMAP, EWS and MSGraph. NTLM is sent only for EWS, and
                    // LeaveMessagesUnread only for MSGraph and EWS. Other protocols leave those
                    // fields at their defaults.
                    if (serverSettings.Protocol == MbMailServerTypeProtocol.IMAP || serverSettings.Protocol == MbMailServerTypeProtocol.EWS || serverSettings.Protocol == MbMailServerTypeProtocol.MSGraph)
                    {
                        if (!String.IsNullOrEmpty(mailbox.ImapMode.ToString()))
                        {
                            serverSettings.Mode = (MbMailServerTypeMode)Enum.Parse(typeof(MbMailServerTypeMode), mailbox.ImapMode.ToString());
                        }
                    }

                    serverSettings.EnableImpersonation = mailbox.EnableImpersonation;
                    if (serverSettings.Protocol == MbMailServerTypeProtocol.EWS)
                    {
                        serverSettings.EwsEnableNTLM = mailbox.EwsEnableNTLM;
                    }
                    if (serverSettings.Protocol == MbMailServerTypeProtocol.MSGraph || serverSettings.Protocol == MbMailServerTypeProtocol.EWS )
                    {
                        serverSettings.LeaveMessagesUnread = mailbox.LeaveMessagesUnread;
                    }

                    itemSettings.specific.Item = serverSettings;

                    OAuth2TokenInfo tokenToSend = null;
                    if (itemSettings.general.EnableOAuth2)
                    {
                        // The cache key combines user name, client id and protocol. Without a
                        // cached token the mailbox cannot be registered with OAuth2, so it is
                        // logged and skipped with continue, and the remaining inputs are still
                        // processed.
                        var cachedTokenInfo = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(
                                                                   mailbox.UserName, mailbox.ClientId, mailbox.Protocol.ToString()));

                        if (cachedTokenInfo == null)
                        {
                            string errorMessage = String.Format("GetCachedTokenInfo, no existing cached token entries found for the user '{0}'", mailbox.UserName);
                            LogRegistry.GetLoggerInstance().LogError(GetType(),
                                                               String.Format("Unable to add the passive input for the user {0} @ time {1}. Error message is :: {2}.",
                                                                             mailbox.UserName, DateTimeOffset.Now.ToString(), errorMessage));
                            continue;
                        }
                        else if (cachedTokenInfo.Item1 == null)
                        {
                            // When the cache entry holds no token, Item2 carries the cache's error
                            // text, which is written to the log.
                            string errorMessage = String.Format("GetCachedTokenInfo, error message returned for the user '{0}' is: '{1}' ", mailbox.UserName, cachedTokenInfo.Item2);
                            LogRegistry.GetLoggerInstance().LogError(GetType(),
                                                               String.Format("Unable to add the passive input for the user {0} @ time {1}. Error message is :: {2}.",
                                                                             mailbox.UserName, DateTimeOffset.Now.ToString(), errorMessage));
                            continue;
                        }
                        // From here on, an OAuth2 mailbox always has a non-null token, which both
                        // the refresh and the add paths read.
                        tokenToSend = cachedTokenInfo.Item1;
                    }

                    // Update passive input - used to refresh when access token expires
                    if (updatePassiveInputs)
                    {
                        //refresh the token
                        if (itemSettings.general.EnableOAuth2)
                        {
                            // Half of ExpiresIn is passed: 1800 for a token issued with a
                            // 3600-second lifetime. When the check fails, a new token is
                            // requested. Otherwise the cached token is compared with the last
                            // recorded hash in the else branch below.
                            if (!OAuth2TokenManager.ValidateTokenExpiration(tokenToSend.ExpiresOn, (tokenToSend.ExpiresIn / 2)))
                            {
                                LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                                                                  String.Format("Current access token for the user {0} expired. Attempting to refresh it.",
                                                                                mailbox.UserName));

                                OAuth2TokenManager tokenManager = new OAuth2TokenManager();

                                // The proxy password is decrypted only for this call. A proxy
                                // setup error skips this mailbox for the current pass, and the
                                // next OAuth2 tick tries again.
                                if (!String.IsNullOrEmpty(mailbox.ProxyServerAddress))
                                {
                                    var passWord = ConfigInfo.DecryptPassword(mailbox.ProxyPassword).ToStringAndClear();
                                    string errorMessage = tokenManager.SetProxyParameters(mailbox.ProxyServerAddress, mailbox.ProxyUserName, passWord);
                                    if (!String.IsNullOrEmpty(errorMessage))
                                    {
                                        LogRegistry.GetLoggerInstance().LogInfo(GetType(), errorMessage);
                                        continue;
                                    }
                                }

                                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Updating mailbox {0} in the existing fetch list ... ",
                                        mailbox.DisplayName);

                                // The client secret is decrypted up front, even though certificate
                                // mode sends an empty secret instead.
                                var clientSecret = ConfigInfo.DecryptPassword(mailbox.ClientSecret).ToStringAndClear();
                                var tokenEndPoint = mailbox.TokenUrl;
                                // FixTemplatedUrl rewrites tokenEndPoint in place using the tenant
                                // id. The rewritten URL is used both for the token request and as
                                // the endpoint passed to CreateAssertion.
                                OAuth2TokenManager.FixTemplatedUrl(mailbox.TenantId, ref tokenEndPoint);

                                Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> acquiredTokenInfo = null;
                                var assertion = String.Empty;
                                // In certificate mode, a signed assertion replaces the client
                                // secret. CreateAssertion returns an empty string on any failure,
                                // and that empty assertion is still passed on.
                                if (mailbox.AuthenticationMode == (frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED))
                                {
                                    assertion = CreateAssertion(mailbox.TenantId, mailbox.ClientId, mailbox.UserName, mailbox.Thumbprint, tokenEndPoint);
                                }

                                // Authorization-code mailboxes refresh with the cached refresh
                                // token. Client-credentials mailboxes request a new token with the
                                // configured scopes. Any other grant type leaves acquiredTokenInfo
                                // null, which ends in the null-result log below.
                                if (mailbox.GrantType == (frmEditOAuthLogin.GrantType.AUTHORIZATION_CODE))
                                {
                                    if (mailbox.AuthenticationMode == (frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED))
                                        acquiredTokenInfo = await tokenManager.RefreshAndStoreOAuth2Tokens(mailbox.UserName, mailbox.Protocol.ToString(), mailbox.ClientId, string.Empty, tokenToSend.RefreshToken, tokenEndPoint, true, assertion);
                                    else
                                        acquiredTokenInfo = await tokenManager.RefreshAndStoreOAuth2Tokens(mailbox.UserName, mailbox.Protocol.ToString(), mailbox.ClientId, clientSecret, tokenToSend.RefreshToken, tokenEndPoint, false);
                                }
                                else if (mailbox.GrantType == (frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS))
                                {
                                    // The boolean argument tells the token manager whether the
                                    // assertion or the client secret authenticates the request.
                                    if (mailbox.AuthenticationMode == (frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED))
                                        acquiredTokenInfo = await tokenManager.AcquireAndStoreOAuth2TokensUsingClientCredentials(mailbox.UserName, mailbox.Protocol.ToString(), mailbox.ClientId, string.Empty, mailbox.Scopes, tokenEndPoint, true, assertion);
                                    else
                                        acquiredTokenInfo = await tokenManager.AcquireAndStoreOAuth2TokensUsingClientCredentials(mailbox.UserName, mailbox.Protocol.ToString(), mailbox.ClientId, clientSecret, mailbox.Scopes, tokenEndPoint, false);
                                }

                                //post back the updated token to the server
                                if (acquiredTokenInfo != null)
                                {
                                    // Item1 is the new token and Item2 the error. When both are
                                    // null, nothing is logged or sent.
                                    var tokenInfo = acquiredTokenInfo.Item1;
                                    var tokenError = acquiredTokenInfo.Item2;
                                    if (tokenInfo != null)
                                    {
                                        LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                                                                           String.Format(
                                                                               "Successfully refreshed the access token for the user {0} @ the time {1}.",
                                                                               mailbox.UserName, DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:ss")));
                                        // Sent as an update, because updatePassiveInputs is true
                                        // on this path, with the fresh access token in place of
                                        // the password.
                                        SendToServer(itemSettings, mailbox.UserName, new GaltarixSecureString(tokenInfo.AccessToken),
                                                     itemSettings.general.EnableOAuth2, updatePassiveInputs);

                                        if (tokenToSend != null && !string.IsNullOrEmpty(tokenToSend.AccessToken))
                                        { 
                                            if (ComputeSha256Hash(tokenToSend.AccessToken) != tokens[itemSettings.general.PassiveInputId])
                                            {
                                                tokens[itemSettings.general.PassiveInputId] = ComputeSha256Hash(tokenToSend.AccessToken);
                                            }
                                        }
                                    }
                                    else if (tokenError != null)
                                    {
                                        LogRegistry.GetLoggerInstance().LogError(GetType(),
                                                                           String.Format(
                                                                               "Unable to refresh the access token for the user {0} @ time {1}. Error message is :: {2}. Error Description is :: {3}.",
                                                                               mailbox.UserName, DateTimeOffset.Now.ToString(),
                                                                               tokenError.Error, tokenError.ErrorDescription));
                                    }
                                }
                                else
                                {
                                    LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                                                                       String.Format(
                                                                           "RefreshAndStoreOAuth2Tokens() retuned null for the user '{0}'",
                                                                           mailbox.UserName));
                                }
                            }
                            else
                            {
                                // A still-valid token is sent only when its hash differs from the
                                // recorded one, so an unchanged token causes no server call on the
                                // one-minute OAuth2 pass.
                                if (tokenToSend != null && !string.IsNullOrEmpty(tokenToSend.AccessToken))
                                {
                                    if (ComputeSha256Hash(tokenToSend.AccessToken) != tokens[itemSettings.general.PassiveInputId])
                                    {
                                        LogRegistry.GetLoggerInstance().LogInfo(GetType(), String.Format("Updating the passive input {0} with the recently refreshed access token for the user {1}", mailbox.DisplayName, mailbox.UserName));
                                        tokens[itemSettings.general.PassiveInputId] = ComputeSha256Hash(tokenToSend.AccessToken);
                                        SendToServer(itemSettings, mailbox.UserName, new GaltarixSecureString(tokenToSend.AccessToken),
                                            itemSettings.general.EnableOAuth2, updatePassiveInputs);
                                    }
                                }
                            }
                        }
                    }
                    // Setting up passive input
                    else
                    {
                        //no refresh required, just add the mailbox to the list
                        LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Adding mailbox {0} to fetch list ... ", mailbox.DisplayName);

                        // Records the hash of the token used at registration, once per input id,
                        // so the OAuth2 pass can later spot a changed token. An entry left by an
                        // earlier setup or rebuild is kept as it is.
                        if (itemSettings.general.EnableOAuth2)
                        {
                            if (tokenToSend != null && !string.IsNullOrEmpty(tokenToSend.AccessToken))
                            {
                                if (!tokens.ContainsKey(itemSettings.general.PassiveInputId))
                                {
                                    tokens.Add(itemSettings.general.PassiveInputId, ComputeSha256Hash(tokenToSend.AccessToken));
                                }
                            }
                         }
                        
                        // An MSGraph mailbox using ROPC with a client secret goes through the
                        // overload that joins password and client secret, with a line break, into
                        // one credential.
                        if ((mailbox.Protocol == Pop3MailBox.eProtocol.MSGraph) && (mailbox.GrantType == frmEditOAuthLogin.GrantType.ROPC) &&
                            !itemSettings.general.EnableOAuth2 && !String.IsNullOrEmpty(mailbox.ClientSecret))
                        {
                            SendToServer(itemSettings, mailbox.UserName, mailbox.GetPassword(), mailbox.GetClientSecret());
                        }
                        else
                        {
                            // With OAuth2 on, the access token takes the place of the password,
                            // and the OAuth2 flag is passed through, although only updates depend
                            // on it.
                            GaltarixSecureString sendPwd = itemSettings.general.EnableOAuth2 ? new GaltarixSecureString(tokenToSend.AccessToken) : mailbox.GetPassword();
                            SendToServer(itemSettings, mailbox.UserName, sendPwd, itemSettings.general.EnableOAuth2);
                        }
                        
                    }
                }
            }

            // Fax inputs are added only during setup or rebuild; the OAuth2 pass never touches
            // them.
            if (!updatePassiveInputs)
            {
                foreach (FaxImportConfig fax in _config.FaxImportConfigList)
                {
                    if (fax.IsActive && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Fax))
                    {
                        InputSettingsType itemSettings = CreateInputSettingType(fax);
                        FaxServerType fs = new FaxServerType();
                        fs.ServerInfo = new ServerInfoType();
                        fs.ServerInfo.Path = fax.Host;
                        fs.ServerInfo.Type = (ServerInfoTypeType)Enum.Parse(typeof(ServerInfoTypeType), fax.ServerType.ToString());
                        fs.ServerInfo.TypeSpecified = true;
                        fs.ServerInfo.Mode = fax.ServerMode;
                        fs.Filter = new FilterType();

                        System.Collections.ArrayList userFilterList = new System.Collections.ArrayList();

                        // Only the user of each filter is sent; an empty filter list gives an
                        // empty array.
                        foreach (FaxFilter f in fax.FaxFilterList)
                        {
                            userFilterList.Add(f.User);
                        }

                        // ArrayList.ToArray(Type) builds a typed string array, so the as-cast
                        // succeeds and yields String[].
                        fs.Filter.UserIdList = userFilterList.ToArray(typeof(String)) as String[];

                        itemSettings.specific.Item = fs;

                        // Both the fax login and the Windows login are passed. The five-argument
                        // overload joins them when a Windows user is set and otherwise sends only
                        // the fax login.
                        SendToServer(itemSettings, fax.UserName, fax.GetPassword(), fax.WindowsLogin.UserName, fax.WindowsLogin.GetPassword());
                    }
                }
            }


            // Folder inputs go through every pass. During the OAuth2 pass, SendToServer issues an
            // update only when the folder's own OAuth2 flag is set, so a folder without that flag
            // causes no server call then.
            foreach (FolderImportConfig folder in _config.FolderImportConfigList)
            {
                if (folder.IsActive && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.File))
                {
                    InputSettingsType itemSettings = CreateInputSettingType(folder);
                    WatchedFolderType fs = new WatchedFolderType();
                    fs.WatchedPath = folder.ImportFolder;
                    fs.MaxSubfolderLevel = (uint)folder.MaxSubfolderLevel;
                    fs.SubfolderProcessing = (WatchedFolderTypeSubfolderProcessing)Enum.Parse(typeof(WatchedFolderTypeSubfolderProcessing), folder.SubfolderProcessing.ToString());

                    fs.FileDetectionMode = new WatchedFolderTypeFileDetectionMode();
                    fs.FileDetectionMode.Mode = (WatchedFolderTypeFileDetectionModeMode)Enum.Parse(typeof(WatchedFolderTypeFileDetectionModeMode), folder.TriggerMode.ToString());
                    fs.FileDetectionMode.SecondsToAllow = (uint)folder.WaitTimeSecondes;
                    // The rename extension is set only for the Rename handling mode; other modes
                    // leave it unset.
                    if (folder.TriggerFileHandling == eTriggerFileHandling.Rename)
                    {
                        fs.FileDetectionMode.TriggerChangeToExtension = folder.TriggerFileExtensionRename;          // xml
                    }
                    fs.FileDetectionMode.IncludeTriggerFileContent = folder.bIncludeTriggerFileContent;
                    // Like the other Specified flags, this one makes the XML serializer emit the
                    // optional boolean; without it the value is left out of the request.
                    fs.FileDetectionMode.IncludeTriggerFileContentSpecified = true;
                    fs.DeleteEmptyFolderStructures = folder.DeleteEmptyFolderStructures;

                    // The search mask depends on the mode. TimerExtension watches the data files
                    // themselves using the extension mask, and any other mode looks for trigger
                    // files.
                    if (fs.FileDetectionMode.Mode == WatchedFolderTypeFileDetectionModeMode.TimerExtension)
                    {
                        fs.FileSearchMask = folder.FileExtensionMask;       // *.tif
                    }
                    else
                    {
                        fs.FileSearchMask = folder.TriggerMask;             // *.trg
                    }

                    fs.FileImportMode = new WatchedFolderTypeFileImportMode();
                    // AutoMode overrides the configured import mode with the fixed value 7.
                    if (folder.AutoMode == true)
                    {
                        const int mPDF = 7;
                        fs.FileImportMode.Mode = mPDF;
                    }
                    else
                    {
                        fs.FileImportMode.Mode = folder.ImportMode;
                    }

                    itemSettings.specific.Item = fs;

                    SendToServer(itemSettings, folder.UserName, folder.GetPassword(), itemSettings.general.EnableOAuth2, updatePassiveInputs);
                }
            }

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "SetupPassiveInputs");
        }

        /// <summary>
        /// Loads the certificate by thumbprint and builds a signed client assertion from it. Each
        /// failure case returns an empty string: an empty thumbprint, a certificate that is not
        /// found, or any exception. All of these except the empty thumbprint also write a log entry
        /// naming the mailbox user.
        /// </summary>
        private string CreateAssertion(string tenantId, string clientId, string userName, string thumbprint, string tokenEndPointUrl)
        {
            var assertion = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(thumbprint))
                {
                    X509Certificate2 certificate = Galtarix.PRINOLOR.ImportConnector.Config.SecurityUtils.LoadCertificate(thumbprint);
                    if (certificate != null)
                    {
                        assertion = Galtarix.PRINOLOR.ImportConnector.Config.SecurityUtils.GetSignedClientAssertion(certificate, tenantId, clientId, tokenEndPointUrl);
                    }
                    else
                    {
                        LogRegistry.GetLoggerInstance().LogError(GetType(), string.Format("No valid certificate found in the certificate store or access denied for the mailbox user - {0}", userName));
                    }
                }
            }
            catch (System.Security.Cryptography.CryptographicException cex)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), string.Format(cex.Message + " mailbox user - {0}", userName));
                return string.Empty;
            }
            catch (System.Security.SecurityException sex)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), string.Format(sex.Message + " mailbox user - {0}", userName));
                return string.Empty;
            }
            catch (System.ArgumentException ax)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), string.Format(ax.Message + " mailbox user - {0}", userName));
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), string.Format(ex.Message + " mailbox user - {0}", userName));
                return string.Empty;
            }
            return assertion;
        }

        /// <summary>
        /// When a Windows user is set, both identities travel in one credential: the user becomes
        /// "username CR LF winUser" and the password "password CR LF winPassword". The combined
        /// secure string is cleared after sending. Without a Windows user, the call is forwarded
        /// unchanged.
        /// </summary>
        private void SendToServer(InputSettingsType itemSettings, String username, GaltarixSecureString password, String winUser, GaltarixSecureString winPassword)
        {
            if (!String.IsNullOrEmpty(winUser))
            {
                String user = String.Format("{0}\r\n{1}", username, winUser);
                GaltarixSecureString pw = new GaltarixSecureString();
                pw.AppendGaltarixSecureString(password, true);
                pw.AppendString("\r\n");
                pw.AppendGaltarixSecureString(winPassword, true);

                SendToServer(itemSettings, user, pw);
                pw.SecureClear();
            }
            else
            {
                SendToServer(itemSettings, username, password);
            }
        }

        /// <summary>
        /// Joins password and client secret with CR LF into one secure string, sends it through the
        /// three-part overload, and then clears the combined copy.
        /// </summary>
        private void SendToServer(InputSettingsType itemSettings, String username, GaltarixSecureString password, GaltarixSecureString clientSecret)
        {
            GaltarixSecureString pw = new GaltarixSecureString();
            pw.AppendGaltarixSecureString(password, true);
            pw.AppendString("\r\n");
            pw.AppendGaltarixSecureString(clientSecret, true);

            SendToServer(itemSettings, username, pw);
            pw.SecureClear();
        }

        /// <summary>
        /// Sets the service URL and a license element for either inputlist-update or inputlist-add.
        /// It then encodes user and password with a license element of type "1" and stores the
        /// joined text parts as the input's credentials. The request is sent only within operating
        /// time. An update goes out only when OAuth2 is on; an update request for a non-OAuth2
        /// input sends nothing. Failures are reported through OnSystemError and not rethrown.
        /// </summary>
        private void SendToServer(InputSettingsType itemSettings, String username, GaltarixSecureString password, Boolean OAuthEnabled = false, Boolean updatePassiveInput = false)
        {
            try
            {
                _albinservice.Url = _config.TwsUrl;

                String cmd = (updatePassiveInput) ? "inputlist-update" : "inputlist-add";
                _albinservice.credentials = Licensing.GetAlbinLicenseElement(cmd, _config.GetServerUser(), _config.GetServerPassword());

                String[] credList = Licensing.GetAlbinLicenseElement("1", username, password).Text;
                StringBuilder sb = new StringBuilder();

                foreach (String credPart in credList)
                {
                    sb.Append(credPart);
                }

                itemSettings.general.credentials = sb.ToString();

                Dump2Debug(itemSettings, typeof(InputSettingsType));

                // Starts as true: when operating time is not configured, CheckOperatingTime leaves
                // it unchanged and the request is sent.
                Boolean bSend = true;
                CheckOperatingTime(ref bSend);

                if (bSend)
                {
                    if (updatePassiveInput == true && OAuthEnabled == true)
                    {
                        _albinservice.InputlistUpdate(itemSettings);
                    }
                    else if (updatePassiveInput == false)
                    {
                        _albinservice.InputlistAdd(itemSettings);
                    }
                }
            }
            catch (Exception exception)
            {
                OnSystemError("Cannot add passive input to fetch list", exception, EventLogID.TCM_AEF_CANNOT_ADD_PASSIVE_INPUT);
            }
        }

        /// <summary>
        /// Leaves doProcess as the caller set it when operating time is off; otherwise it
        /// overwrites it with the result of IsOperatingTime.
        /// </summary>
        private void CheckOperatingTime(ref bool doProcess)
        {
            if (_config.UseOperatingTime)           // use operation time for mail connectors
            {
                doProcess = IsOperatingTime();

                if (doProcess)
                    _logger.Debug("Withing operating time ... ");
                else
                    _logger.Debug("Not in operating time interval ... ");
            }
        }

        /// <summary>
        /// Compares only the time of day. In a normal window such as 08:00 to 18:00, 12:00 is
        /// inside and both ends count as inside. When the start is later than the end, the window
        /// wraps past midnight and the first result is overridden. For 21:00 to 06:00, 23:00 and
        /// 03:00 are inside and 12:00 is outside. The boundaries 21:00 and 06:00 fall in the
        /// excluded band and count as outside.
        /// </summary>
        private Boolean IsOperatingTime()
        {
            bool operatingTime = false;

            DateTime now = DateTime.Now;

            _logger.Debug(string.Format("Using operating time from {0} to {1}", _config.OperatingTimeStart.ToString("HH:mm"), _config.OperatinTimeEnd.ToString("HH:mm")));
            _logger.Debug(string.Format("Current time {0} ", now.ToString("HH:mm")));

            // should be inside operating time
            if (now.TimeOfDay >= _config.OperatingTimeStart.TimeOfDay && now.TimeOfDay <= _config.OperatinTimeEnd.TimeOfDay)
            {
                operatingTime = true;
            }

            // special case: end date is less than start date, e.g 21:00 - 06:00
            if (_config.OperatingTimeStart.TimeOfDay > _config.OperatinTimeEnd.TimeOfDay)
            {
                // should NOT be inside operating time
                if (now.TimeOfDay >= _config.OperatinTimeEnd.TimeOfDay && now.TimeOfDay <= _config.OperatingTimeStart.TimeOfDay)
                {
                    operatingTime = false;
                }
                else
                {
                    operatingTime = true;
                }
            }

            _logger.Info(string.Format("In operating time .... {0}", operatingTime.ToString()));
            return operatingTime;
        }
        /// <summary>
        /// Fills the general section that all input types share; the caller then sets
        /// specific.Item. The ROPC grant type always turns the OAuth2 flag off. An input without an
        /// id takes the next counter value and keeps it in its config object, so later passes reuse
        /// it; the first such input gets "1".
        /// </summary>
        private InputSettingsType CreateInputSettingType(PassiveInput general)
        {
            InputSettingsType item = new InputSettingsType();
            item.general = new InputSettingsTypeGeneral();

            item.general.DisplayName = general.DisplayName;
            item.general.IdlePollCycle = general.PollCycle.ToString();

            if (general.GrantType == frmEditOAuthLogin.GrantType.ROPC)
            {
                item.general.EnableOAuth2 = false;
            }
            else
            {
                item.general.EnableOAuth2 = general.EnableOAuth2;
            }

            // Set so the serializer includes EnableOAuth2 even when it is false.
            item.general.EnableOAuth2Specified = true;
            // generate unique passive input id 
            if (String.IsNullOrEmpty(general.PassiveInputId))
            {
                item.general.PassiveInputId = Convert.ToString(passiveInputIdCounter++);
                general.PassiveInputId = item.general.PassiveInputId;
            }
            else
            {
                item.general.PassiveInputId = general.PassiveInputId;
            }
            item.specific = new SpecificSettingsType();
            return item;
        }

        #endregion

        #region Internals

        /// <summary>
        /// Polls the queue once with an empty argument; null means no message is waiting. A
        /// successful conversion clears any earlier system error. A failure raises one and returns
        /// result, which is null unless the conversion had already assigned it.
        /// </summary>
        protected override Message GetNextMessageHeaderLocal()
        {
            Message result = null;
            try
            {
                ReceiveMessageResponse message = PollQueue(string.Empty);

                if (message == null)
                    return null;

                result = WsMessage2Message(message, string.Empty);
                
                ClearSystemError();
                return result;
            }
            catch (Exception ex)
            {
                OnSystemError("Cannot retreive message headers.", ex, EventLogID.TCM_AEF_CANNOT_RETRIEVE_MESSAGE_HEADERS);
            }

            return result;
        }

        /// <summary>
        /// Adds fields in a fixed order: connector fields first, then message, reception,
        /// originator, recipient, extension and header-derived fields, and finally the base class's
        /// own fields.
        /// </summary>
        protected override void AddFields(Message message, ViewMessageResponse cyrotoMessage)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "AddFields");

            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_NOTIFTWSURL, _config.TwsUrl);

            // Correlation byte arrays are stored as Base64 text, both the message's own and the
            // one in the message entry.
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_NOTIFCORRELATION,
                              Convert.ToBase64String(message.Correlation));

            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_HOST_NAME, Dns.GetHostName());

            if (!String.IsNullOrEmpty(cyrotoMessage.MessageEntry.General.OwnerReference))
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE,
                                      cyrotoMessage.MessageEntry.General.OwnerReference);
            }

            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_MESSAGE_ID, message.MessageId);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_CORRELATION, Convert.ToBase64String(cyrotoMessage.MessageEntry.Correlation));
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID, cyrotoMessage.MessageEntry.General.MessageID);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT, cyrotoMessage.MessageEntry.General.Subject);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_PAGES, cyrotoMessage.MessageEntry.General.Pages.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE, cyrotoMessage.MessageEntry.Delivery.Type);

            // A priority is added only when the header and its options exist. It is the header
            // value when PrioritySpecified is set, otherwise the entry's delivery priority.
            // Without header options, no priority field is written.
            if (cyrotoMessage.MessageHeader != null && cyrotoMessage.MessageHeader.Options != null)
            {
                if (cyrotoMessage.MessageHeader.Options.PrioritySpecified) // header priority exists
                {

                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY, cyrotoMessage.MessageHeader.Options.Priority.ToString());
                }
                else
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY, cyrotoMessage.MessageEntry.Delivery.Priority.ToString());
                }
            }
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION, cyrotoMessage.MessageEntry.Delivery.SuspectedDuplication.ToString());

            if (cyrotoMessage.MessageEntry != null && cyrotoMessage.MessageEntry.Reception != null)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED, FormatDateAndTime(cyrotoMessage.MessageEntry.Reception.TimeStart));
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED, FormatDateAndTime(cyrotoMessage.MessageEntry.Reception.TimeEnd));
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_CALLERID, cyrotoMessage.MessageEntry.Reception.CallerId);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORLEVEL, (cyrotoMessage.MessageEntry.Reception.ErrorLevel).ToString());
                // Error details are added only for a non-zero ErrorLevel. The info field takes the
                // form "category/code text".
                if (cyrotoMessage.MessageEntry.Reception.ErrorLevel != 0)
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORINFO, cyrotoMessage.MessageEntry.Reception.ErrorCategory + "/" + cyrotoMessage.MessageEntry.Reception.ErrorCode + " " + cyrotoMessage.MessageEntry.Reception.ErrorText);
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING, cyrotoMessage.MessageEntry.Reception.ErrorText);
                }
            }

            // Uses the first originator address. When none is present, the routing entry supplies
            // the service and the number.
            if (cyrotoMessage.MessageEntry.Originator != null && cyrotoMessage.MessageEntry.Originator.Address != null &&
                cyrotoMessage.MessageEntry.Originator.Address.Length > 0)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_SERVICE, cyrotoMessage.MessageEntry.Originator.Address[0].Service);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_NUMBER, cyrotoMessage.MessageEntry.Originator.Address[0].Number);
            }
            else if (cyrotoMessage.MessageEntry.Routing != null)
            {
                _logger.Info("Originator entry is null. Getting originator information from routing entry.");
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_SERVICE, cyrotoMessage.MessageEntry.Routing.OriginatorService);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_NUMBER, cyrotoMessage.MessageEntry.Routing.OriginatorString);
            }

            // The originator name is added whenever an Originator exists, even when its service
            // and number came from routing.
            if (cyrotoMessage.MessageEntry.Originator != null)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_NAME, cyrotoMessage.MessageEntry.Originator.Name);
            }
            else
            {
                _logger.Warn("Originator information not found in the message");
            }

            if (cyrotoMessage.MessageEntry.Recipient != null && cyrotoMessage.MessageEntry.Recipient.Address != null &&
                cyrotoMessage.MessageEntry.Recipient.Address.Length > 0)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_SERVICE, cyrotoMessage.MessageEntry.Recipient.Address[0].Service);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NUMBER, cyrotoMessage.MessageEntry.Recipient.Address[0].Number);
            }
            else if (cyrotoMessage.MessageEntry.Routing != null)
            {
                _logger.Info("Recipient entry is null. Getting recipient information from routing entry.");
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_SERVICE, cyrotoMessage.MessageEntry.Routing.RecipientService);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NUMBER, cyrotoMessage.MessageEntry.Routing.RecipientString);
            }

            if (cyrotoMessage.MessageEntry.Recipient != null)
            {
                if (cyrotoMessage.MessageEntry.Recipient.Name != null)
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NAME, cyrotoMessage.MessageEntry.Recipient.Name);
                }
                else
                {
                    // A recipient without a name falls back to the routing recipient string, or
                    // null when Routing is absent.
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NAME, cyrotoMessage.MessageEntry.Routing != null ? cyrotoMessage.MessageEntry.Routing.RecipientString : null);
                }
            }
            else
            {
                _logger.Warn("Recipient information not found in the message");
            }

            // Extension fields are added under their own names, after the fixed fields.
            if (cyrotoMessage.MessageEntry.ExtensionField != null)
            {
                foreach (ExtensionFieldType ext in cyrotoMessage.MessageEntry.ExtensionField)
                {
                    message.Fields.Add(ext.Name, ext.Value);
                }
            }

            if (cyrotoMessage.MessageHeader != null)
            {
                StringBuilder sbTo = new StringBuilder();
                StringBuilder sbCC = new StringBuilder();
                StringBuilder sbBCC = new StringBuilder();

                if (cyrotoMessage.MessageHeader.Options != null && cyrotoMessage.MessageHeader.Options.SendTimeSpecified)
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_SENDTIME, FormatDateAndTime(cyrotoMessage.MessageHeader.Options.SendTime));
                }

                if (cyrotoMessage.MessageHeader.Recipient != null)
                {
                    foreach (RecipientType recipient in cyrotoMessage.MessageHeader.Recipient)
                    {
                        // A recipient goes to To unless it is typed CC or BCC.
                        StringBuilder sb = sbTo;
                        if (recipient.Type == RecipientTypeType.CC)
                        {
                            sb = sbCC;
                        }
                        if (recipient.Type == RecipientTypeType.BCC)
                        {
                            sb = sbBCC;
                        }

                        if (recipient.Address != null)
                        {
                            foreach (AddressType addr in recipient.Address)
                            {
                                // A BCC address is skipped when its text already occurs anywhere
                                // in the three lists; the test is a substring match. With To
                                // holding "a@x", a BCC "a@x" is dropped. To and CC addresses are
                                // always appended, even when repeated.
                                if (recipient.Type == RecipientTypeType.BCC)
                                {
                                    if (!sbTo.ToString().Contains(addr.Number) && !sbCC.ToString().Contains(addr.Number) && !sbBCC.ToString().Contains(addr.Number))
                                    {
                                        AppendString2Builder(sb, addr.Number, ",");
                                    }
                                }
                                else
                                {
                                    AppendString2Builder(sb, addr.Number, ",");
                                }
                            }
                        }
                        else
                        {
                            // A recipient without addresses contributes its name instead.
                            AppendString2Builder(sb, recipient.Name, ",");
                        }
                    }
                }
                // All three recipient fields are written whenever a header exists, even if they
                // are empty.
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_TO_RECIPIENTS, sbTo.ToString());
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_CC_RECIPIENTS, sbCC.ToString());
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_BCC_RECIPIENTS, sbBCC.ToString());

                if (cyrotoMessage.MessageEntry != null && cyrotoMessage.MessageEntry.Routing != null && cyrotoMessage.MessageEntry.Routing.Extensions != null && cyrotoMessage.MessageEntry.Routing.Extensions.ImportFolder != null)
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_ROUTING_IMPORT_FOLDER, cyrotoMessage.MessageEntry.Routing.Extensions.ImportFolder);
                }

                // The correlation value comes from the message entry's recipient, not from the
                // header.
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_CORREL1, cyrotoMessage.MessageEntry.Recipient.Correlation1);
            }

            if (cyrotoMessage.MessageEntry != null)
            {
                if (cyrotoMessage.MessageEntry.Routing != null)
                {
                    if (cyrotoMessage.MessageEntry.Routing.RecipientString != null)
                    {
                        message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_ROUTINGNUMBER, cyrotoMessage.MessageEntry.Routing.RecipientString);
                    }

                    // Falls back to the routing recipient string when no original recipient list
                    // is given.
                    var originalRecipientList = cyrotoMessage.MessageEntry.Routing.RecipientString;
                    if (!string.IsNullOrEmpty(cyrotoMessage.MessageEntry.Routing.OriginalRecipientList))
                    {
                        originalRecipientList = cyrotoMessage.MessageEntry.Routing.OriginalRecipientList;
                    }

                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_ORIGINALRECIPIENTS, originalRecipientList);
                }

                if (cyrotoMessage.MessageEntry.General != null && cyrotoMessage.MessageEntry.General.FileName != null)
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME, cyrotoMessage.MessageEntry.General.FileName);
                }

                // The import folder is written a second time, under the poll-folder key, whether
                // or not a header exists.
                if (cyrotoMessage.MessageEntry.Routing != null && cyrotoMessage.MessageEntry.Routing.Extensions != null && cyrotoMessage.MessageEntry.Routing.Extensions.ImportFolder != null)
                {
                    message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_POLLFOLDER_ROUTING, cyrotoMessage.MessageEntry.Routing.Extensions.ImportFolder);
                }
            }


            // The base class adds its fields after these.
            base.AddFields(message, cyrotoMessage);

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "AddFields");
        }

        /// <summary>
        /// Creates date and time string from given UTC arguments.
        /// </summary>
        /// <param name="dt">Date and time values.</param>
        /// <returns>Date and time object.</returns>
        private string FormatDateAndTime(DateTime dt)
        {
            // The input is treated as UTC: with CaptureUseUtcTime it is printed as it is,
            // otherwise ToLocalTime converts it. The result uses the current culture's short date
            // and long time patterns, separated by a space.
            DateTime dtConvert;
            if (_configuration.CaptureUseUtcTime)
            {
                dtConvert = dt;   // using UTC time stamp
            }
            else
            {
                dtConvert = dt.ToLocalTime();   // converting UTC in local time
            }

            return dtConvert.ToShortDateString() + " " + dtConvert.ToLongTimeString();
        }

        /// <summary>
        /// Adds the delimiter only before items after the first: appending "a" and then "b" with
        /// "," gives "a,b". A null value appends nothing but still adds the delimiter.
        /// </summary>
        private void AppendString2Builder(StringBuilder builder, string strValue, string delimiter)
        {
            if (builder.Length > 0)
            {
                builder.Append(delimiter);
            }
            builder.Append(strValue);
        }

        /// <summary>
        /// Starts with 65536 for an evaluation license. Then, for each active import, it ORs in 1
        /// for ImportHotFolder, 2 for ImportEMail and 4 for ImportFolder when the matching feature
        /// is licensed. Imports of the same type set the same bit, so two active e-mail imports
        /// still give 2.
        /// </summary>
        private int ComposeMCServerFeatures()
        {
            int code = 0;

            if (LicensePool.Instance().IsEvalLicense)
                code |= 65536;

            foreach (ActiveImport import in _config.ActiveImports)
            {
                if (import.IsActive)
                {
                    if (import.Connector == eActiveImportType.ImportHotFolder && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.File))
                        code |= 1;
                    if (import.Connector == eActiveImportType.ImportEMail && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.Email))
                        code |= 2;
                    if (import.Connector == eActiveImportType.ImportFolder && LicensePool.Instance().IsFeatureLicenseOk(_config.TwsUrl, eKICEDFeatures.File))
                        code |= 4;
                }
            }
            return code;
        }

        /// <summary>
        /// Refreshes access token using refresh token for smtp outbound mailbox
        /// </summary>
        /// <param name="oAuth2TokenInfo"></param>
        /// <returns>Refreshed token info</returns>
        private OAuth2TokenInfo RefreshSmtpOutBoundAccessToken(OAuth2TokenInfo oAuth2TokenInfo)
        {
            // Runs synchronously by blocking on .Result. Only the authorization-code grant is
            // handled; any other grant leaves the result null and ends in an exception. Proxy
            // errors, token errors and a null result all throw after logging, and
            // SetMCServerFeatures catches these. If neither a token nor an error comes back, an
            // empty OAuth2TokenInfo is returned.
            LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                                             String.Format("Current access token for the user {0} expired. Attempting to refresh it.",
                                                           _config.SmtpOutboundMailbox.UserName));

            Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> acquiredTokenInfo = null;

            OAuth2TokenManager tokenManager = new OAuth2TokenManager();

            OAuth2TokenInfo authToken = new OAuth2TokenInfo();

            if (!String.IsNullOrEmpty(_config.SmtpOutboundMailbox.ProxyServerAddress))
            {
                var passWord = ConfigInfo.DecryptPassword(_config.SmtpOutboundMailbox.ProxyPassword).ToStringAndClear();
                string errorMessage = tokenManager.SetProxyParameters(_config.SmtpOutboundMailbox.ProxyServerAddress,
                                                                      _config.SmtpOutboundMailbox.ProxyUserName,
                                                                      passWord);
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), errorMessage);
                    throw new Exception(errorMessage);
                }
            }

            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Updating mailbox {0} in the existing fetch list ... ", _config.SmtpOutboundMailbox.DisplayName);
            var clientSecret = ConfigInfo.DecryptPassword(_config.SmtpOutboundMailbox.ClientSecret).ToStringAndClear();
            var tokenEndPoint = _config.SmtpOutboundMailbox.TokenUrl;
            // The endpoint is rewritten with the tenant id, in the same way as for the inbound
            // mailboxes, before it is used for the assertion and the request.
            OAuth2TokenManager.FixTemplatedUrl(_config.SmtpOutboundMailbox.TenantId, ref tokenEndPoint);
            var assertion = String.Empty;
            if (_config.SmtpOutboundMailbox.AuthenticationMode == (frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED))
            {
                assertion = CreateAssertion(_config.SmtpOutboundMailbox.TenantId, _config.SmtpOutboundMailbox.ClientId, _config.SmtpOutboundMailbox.UserName, _config.SmtpOutboundMailbox.Thumbprint, tokenEndPoint);
            }
            if (_config.SmtpOutboundMailbox.GrantType == frmEditOAuthLogin.GrantType.AUTHORIZATION_CODE)
            {
                if (_config.SmtpOutboundMailbox.AuthenticationMode == (frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED))
                    acquiredTokenInfo = tokenManager
                        .RefreshAndStoreOAuth2Tokens(_config.SmtpOutboundMailbox.UserName,
                                                    _config.SmtpOutboundMailbox.Protocol.ToString(),
                                                    _config.SmtpOutboundMailbox.ClientId,
                                                    string.Empty,
                                                    oAuth2TokenInfo.RefreshToken,
                                                    tokenEndPoint, true, assertion)
                        .Result;
                else
                    acquiredTokenInfo = tokenManager
                        .RefreshAndStoreOAuth2Tokens(_config.SmtpOutboundMailbox.UserName,
                                                    _config.SmtpOutboundMailbox.Protocol.ToString(),
                                                    _config.SmtpOutboundMailbox.ClientId,
                                                    clientSecret,
                                                    oAuth2TokenInfo.RefreshToken,
                                                    tokenEndPoint, false)
                        .Result;
            }

            //post back the updated token to the server
            if (acquiredTokenInfo != null)
            {
                // Item1 holds the refreshed token and Item2 the error description.
                var tokenInfo = acquiredTokenInfo.Item1;
                var tokenError = acquiredTokenInfo.Item2;
                if (tokenInfo != null)
                {
                    var logMsg =
                        (String.Format(
                            "Successfully refreshed the access token for the user {0} @ the time {1}.",
                            _config.SmtpOutboundMailbox.UserName, DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:ss")));
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), logMsg);
                    authToken = tokenInfo;
                }
                else if (tokenError != null)
                {
                    string errMsg =
                        (String.Format(
                            "Unable to refresh the access token for the user {0} @ time {1}. Error message is :: {2}. Error Description is :: {3}.",
                            _config.SmtpOutboundMailbox.UserName, DateTimeOffset.Now.ToString(), tokenError.Error,
                            tokenError.ErrorDescription));
                    LogRegistry.GetLoggerInstance().LogError(GetType(), errMsg);
                    throw new Exception(errMsg);
                }
            }
            else
            {
                string errMsg = String.Format("RefreshAndStoreOAuth2Tokens() retuned null for the user '{0}'", _config.SmtpOutboundMailbox.UserName);
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), errMsg);
                throw new Exception(errMsg);
            }
            return authToken;
        }

        /// <summary>
        /// Sends the feature mask to the configuration service. The mask travels inside the
        /// credentials built by GetConfigLicenseElement, and the request body carries only the
        /// optional SMTP outbound settings. Any failure, including a failed token refresh, is
        /// logged and swallowed, so the license timer simply tries again ten minutes later.
        /// </summary>
        private void SetMCServerFeatures(Int32 code)
        {
            _logger.Info(String.Format("ping server with {0}", code));
            configService service = new configService();
            EnableFeatures req = new EnableFeatures();

            try
            {
                req.Config = new EnableFeaturesConfig();

                // Update Smtp Outbound mailbox configuration to server
                if (_config.SmtpOutboundMailbox != null && _config.SmtpOutboundMailbox.OverrideSmtpOutboundMCConfig)
                {
                    // SMTP outbound settings are included only when the mailbox exists and its
                    // override flag is set; otherwise Config is sent empty.
                    req.Config.SmtpOut = new EnableFeaturesConfigSmtpOut();
                    req.Config.SmtpOut.EnableOAuth2Specified = true;
                    req.Config.SmtpOut.EnableOAuth2 = _config.SmtpOutboundMailbox.EnableOAuth2;
                    req.Config.SmtpOut.SMTPHost = _config.SmtpOutboundMailbox.Host;
                    req.Config.SmtpOut.TcpPort = _config.SmtpOutboundMailbox.Port;
                    req.Config.SmtpOut.SslActive = (EnableFeaturesConfigSmtpOutSslActive)Enum.Parse(typeof(EnableFeaturesConfigSmtpOutSslActive), _config.SmtpOutboundMailbox.SSL.ToString());
                    req.Config.SmtpOut.credentials = new EnableFeaturesConfigSmtpOutCredentials();

                    if (_config.SmtpOutboundMailbox.EnableOAuth2)
                    {
                        var cachedTokenInfo = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(
                                                                  _config.SmtpOutboundMailbox.UserName, _config.SmtpOutboundMailbox.ClientId, _config.SmtpOutboundMailbox.Protocol.ToString()));
                        // With OAuth2 on but no cached token, credentials.Value stays unset and
                        // the request is still sent.
                        if (cachedTokenInfo != null && cachedTokenInfo.Item1 != null)
                        {
                            var tokenInfo = cachedTokenInfo.Item1;
                            // Uses the same expiry check as the inbound mailboxes, passing half of
                            // ExpiresIn, and refreshes synchronously when the check fails.
                            if (!OAuth2TokenManager.ValidateTokenExpiration(cachedTokenInfo.Item1.ExpiresOn, (cachedTokenInfo.Item1.ExpiresIn / 2)))
                            {
                                tokenInfo = RefreshSmtpOutBoundAccessToken(cachedTokenInfo.Item1);
                            }

                            // The credential is encoded the same way as for the passive inputs: a
                            // license element of type "1" whose text parts are joined.
                            String[] credList = Licensing.GetAlbinLicenseElement("1", _config.SmtpOutboundMailbox.UserName, new GaltarixSecureString(tokenInfo.AccessToken)).Text;
                            StringBuilder sb = new StringBuilder();

                            foreach (String credPart in credList)
                            {
                                sb.Append(credPart);
                            }

                            req.Config.SmtpOut.credentials.Value = sb.ToString();
                        }
                    }
                    else
                    {
                        // Without OAuth2, the stored mailbox password is encoded in place of a
                        // token.
                        String[] credList = Licensing.GetAlbinLicenseElement("1", _config.SmtpOutboundMailbox.UserName, _config.SmtpOutboundMailbox.GetPassword()).Text;
                        StringBuilder sb = new StringBuilder();

                        foreach (String credPart in credList)
                        {
                            sb.Append(credPart);
                        }

                        req.Config.SmtpOut.credentials.Value = sb.ToString();
                    }
                }

                // The service URL and credentials are set last, so the request goes to the same
                // TWS URL as the input list calls.
                service.Url = _config.TwsUrl;
                service.credentials = Licensing.GetConfigLicenseElement("EnableFeatures", _config.GetServerUser(), _config.GetServerPassword(), code);
                service.EnableFeatures(req);
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Failed to set message connect features with error:", e);
            }
        }
    }
    #endregion
}
