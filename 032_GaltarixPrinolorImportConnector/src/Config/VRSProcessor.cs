/*
 * Wraps the native VRScmd5.dll image-processing calls behind one class. Init, or the static
 * Initalize check, calls initcmd2 and keeps its return code. Process sends an input path, a
 * settings string and an output path to ProcessImage, keeps the text the library writes back as
 * Result, and ends with termcmd. All Process calls lock the same static
 * CriticalSection.syncobject, so they run one at a time across every instance. A nonzero return
 * code is mapped to its ErrorCode description for the log and for the caller's errorDesc.
 */
#region using

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Galtarix.Common.DORVOLINLog;

#endregion using

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Instances hold only managed state: a logger, the last code, the last result text and the
    /// settings string. The native library is reached only through static extern methods, so all
    /// instances share it.
    /// </summary>
    public class VRSProcessor : IDisposable
    {
        #region Enums
        /// <summary>
        /// Return codes of the native calls. 0 is success and every failure is negative. The values
        /// have gaps (for example, nothing between -35 and -41), so casting a return code to
        /// ErrorCode can give a value with no named member.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// Process reads each member's Description text through Util.GetEnumDescription to
            /// build the error message. Editing the text changes both the log lines and the
            /// errorDesc handed back to callers.
            /// </summary>
            [Description("no error")]
            KER_OK = 0,
            [Description("general failure")]
            KER_FAIL = -1,
            [Description("feature not yet available")]
            KER_NA = -2,
            [Description("access violation")]
            KER_ACCESS = -3,
            [Description("internal data structures corrupted")]
            KER_CORRUPTED = -4,
            [Description("image already opened")]
            KER_OPEN = -5,
            [Description("image not opened")]
            KER_NOTOPEN = -6,
            [Description("can't open image")]
            KER_NOIMAGE = -7,
            [Description("image already exists")]
            KER_EXISTS = -8,
            [Description("no memory available")]
            KER_NOMEMORY = -9,
            [Description("failed to lock or free memory")]
            KER_MEMORYFAIL = -10,
            [Description("read-only attribute")]
            KER_READONLY = -11,
            [Description("file read error occurred")]
            KER_READFAIL = -12,
            [Description("file write error occurred")]
            KER_WRITEFAIL = -13,
            [Description("bad image header found by filter")]
            KER_BADHEADER = -14,
            [Description("bad image position requested")]
            KER_BADPOSITION = -15,
            [Description("invalid descriptor or spec handle")]
            KER_BADHANDLE = -16,
            [Description("image descriptor is corrupted")]
            KER_BADIMDESC = -17,
            [Description("scan or print spec is corrupted")]
            KER_BADSPEC = -18,
            [Description("end of image detected")]
            KER_ENDOFIMAGE = -19,
            [Description("end of tile or strip detected")]
            KER_ENDOFTILE = -20,
            [Description("user band source exhausted")]
            KER_ENDOFBANDSRC = -21,
            [Description("error in compressed data")]
            KER_CMPDATAERROR = -22,
            [Description("HWND parameter not supplied")]
            KER_NOHWND = -23,
            [Description("bad parameter")]
            KER_BADPARAM = -24,
            [Description("invalid parameter id specified")]
            KER_PARAMID = -25,
            [Description("invalid parameter value specified")]
            KER_PARAMVALUE = -26,
            [Description("user buffer too small")]
            KER_TRUNCATED = -27,
            [Description("timeout (engine, device, or KIPP)")]
            KER_TIMEOUT = -28,
            [Description("engine driver not found")]
            KER_NODRIVER = -29,
            [Description("engine failure")]
            KER_ENGINEFAIL = -30,
            [Description("no expanded memory manager")]
            KER_NOEMM = -31,
            [Description("expanded memory manager error")]
            KER_EMMFAIL = -32,
            [Description("device not capable")]
            KER_NOTCAPABLE = -33,
            [Description("device power off")]
            KER_POWEROFF = -34,
            [Description("device not ready")]
            KER_NOTREADY = -35,
            [Description("device already reserved")]
            KER_RESERVED = -41,
            [Description("device not configured")]
            KER_NOTCONFIGURED = -42,
            [Description("device data overrun")]
            KER_OVERRUN = -43,
            [Description("device data underrun")]
            KER_UNDERRUN = -44,
            [Description("display context is corrupted")]
            KER_BADDC = -45,
            [Description("semaphore failure")]
            KER_SEMFAIL = -48,
            [Description("image width too small or too large")]
            KER_BADIMAGEWIDTH = -49,
            [Description("no adaptor memory available")]
            KER_NOADAPTORMEMORY = -50,
            [Description("Requested engine is busy (locked)")]
            KER_ENGINEBUSY = -51,
            [Description("user cancelled op e.g. using <ESC>")]
            KER_USER_CANCELLED = -52,
            [Description("operation/action aborted")]
            KER_ABORTED = -53,
            [Description("KIPPOpen() never called")]
            KER_NOKIPPOPEN = -54,
            [Description("Insufficient image memory")]
            KER_NOIMAGEMEM = -56,
            [Description("No DPI specified")]
            KER_NODPI = -57,
            [Description("Disk or directory is full")]
            KER_DISKORDIRFULL = -58,
            [Description("Debug mismatch among source files")]
            KER_DEBUG_MISMATCH = -59,
            [Description("Version mismatch among libs")]
            KER_VERSION_MISMATCH = -60,
            [Description("Specified resource does not exist")]
            KER_NOSUCHRSRC = -62,
            [Description("Invalid scan/print DPI setting")]
            KER_BADDPI = -67,
            [Description("Invalid scan Intensity setting")]
            KER_BADINTENSITY = -69,
            [Description("Invalid scan Contrast setting")]
            KER_BADCONTRAST = -70,
            [Description("Invalid scan/print Color setting")]
            KER_BADCOLOR = -73,
            [Description("Invalid scan/print Bitsex setting")]
            KER_BADBITSEX = -74,
            [Description("Line to wide to handle")]
            KER_LINE_TOO_WIDE = -80,
            [Description("Invalid parameter combination")]
            KER_BADPARAMCOMBO = -82,
            [Description("End Of File reached")]
            KER_EOF = -83,
            [Description("Operation output was truncated")]
            KER_OP_TRUNCATED_OUTPUT = -86,
            [Description("Image truncated")]
            KER_IMAGETRUNCATED = -88,
            [Description("Bad width and/or length")]
            KER_BADWIDTHORLENGTH = -95,
            [Description("Reserve failed")]
            KER_RESERVEFAIL = -106,
            [Description("Invalid pointer detected")]
            KER_BADPOINTER = -108,
            [Description("Invalid toolkit edition")]
            KER_INVALIDEDITION = -109,
            [Description("Sequencing error")]
            KER_BADSEQUENCE = -110,
            [Description("Resource alreay open")]
            KER_ALREADYOPEN = -111,
            [Description("Resource not reserved")]
            KER_NOTRESERVED = -112,
            [Description("Task list full")]
            KER_TASKFULL = -114,
            [Description("No mail messages available")]
            KER_NOMAIL = -115,
            [Description("KIPP/STGFLT DLL Version Mismatch")]
            KER_KIPP_STG_DLL_VER_MISMATCH = -127,
            [Description("KIPP/APPLIB DLL Version Mismatch")]
            KER_KIPP_APL_DLL_VER_MISMATCH = -128,
            [Description("Scanned image length mismatch")]
            KER_IMAGELENGTHMISMATCH = -132,
            [Description("Communication error")]
            KER_COMMUNICATION_ERROR = -133,
            [Description("Bad file specification")]
            KER_BADFILESPEC = -134,
            [Description("File was not found")]
            KER_FILENOTFOUND = -135,
            [Description("File format not recognized")]
            KER_UNKNOWNFILEFORMAT = -136,
            [Description("Storage filter not loaded")]
            KER_STORAGEFLTNOTLOADED = -137,
            [Description("Bad storage filter ID")]
            KER_STORAGEFLTBADID = -138,
            [Description("Image compression format mismatch")]
            KER_IMAGEFORMATMISMATCH = -139,
            [Description("KOSSeek failed")]
            KER_SEEKFAIL = -142,
            [Description("Cannot read less than one line")]
            KER_MUSTREADATLEASTONELINE = -143,
            [Description("Compressor failed")]
            KER_COMPRESSORERROR = -144,
            [Description("GDI Palette error")]
            KER_PALETTEERROR = -146,
            [Description("Unsupported bits/sample")]
            KER_BADBITSPERSAMPLE = -147,
            [Description("Unsupported samples/pixel")]
            KER_BADSAMPLESPERPIXEL = -148,
            [Description("KSM : Invalid State")]
            KER_INVALIDSTATE = -149,
            [Description("KSM : State Already Exists")]
            KER_STATEEXISTS = -150,
            [Description("KSM : Too Many States")]
            KER_TOOMANYSTATES = -151,
            [Description("KSM : Transition Already Exists")]
            KER_TRANSITIONEXISTS = -152,
            [Description("KSM : Invalid Transition")]
            KER_INVALIDTRANSITION = -153,
            [Description("KSM : Too Many Transitions")]
            KER_TOOMANYTRANSITIONS = -154,
            [Description("Operation not complete")]
            KER_NOTDONE = -155,
            /// <summary>
            /// KER_NOTDONE and KER_DONE are still nonzero, so Process logs them as errors like any
            /// other failure code.
            /// </summary>
            [Description("Operation complete")]
            KER_DONE = -156,
            [Description("Unsupported color format")]
            KER_UNSUPPORTEDCOLORFMT = -157,
            [Description("bad parameter index")]
            KER_BADPARAMINDEX = -158,
            [Description("Bad Color or bitsex")]
            KER_BADCOLORORBITSEX = -159,
            [Description("GDI call failed")]
            KER_GDIFAILURE = -160,
            [Description("Invalid Page number in document")]
            KER_INVALIDPAGENUMBER = -162,
            [Description("Bad INI section.")]
            KER_INIBADSECTION = -180,
            [Description("Bad INI entry.")]
            KER_INIBADENTRY = -181,
            [Description("Missing INI entry.")]
            KER_ININOENTRY = -182,
            [Description("Cannot open file.")]
            KER_CANNOTOPENFILE = -183,
            [Description("Engine boot failure.")]
            KER_ENGINEBOOTFAILURE = -184,
            [Description("Bad format in INI file")]
            KER_BADINIFILEFORMAT = -196,
            [Description("Bad unit type (KFUNIT)")]
            KER_BADUNIT = -198,
            [Description("Bad source alias")]
            KER_BADSOURCEALIAS = -201,
            [Description("Bad source type")]
            KER_BADSOURCETYPE = -202,
            [Description("No source available")]
            KER_NOSOURCEAVAILABLE = -203,
            [Description("Feature or propety obsoleted")]
            KER_OBSOLETE = -206,
            [Description("Feature not supported by source")]
            KER_BADSOURCEFEATURE = -232,
            [Description("Page boundary not detected")]
            KER_NO_PAGEBOUNDARY = -297
        };
        #endregion

        #region Logger

        /// <summary>
        /// Process logs the paths at Info, the settings and result text at Debug, and nonzero codes
        /// at Error.
        /// </summary>
        private Logger _logger = Logger.GetLoggerInstance(typeof(VRSProcessor));
        #endregion

        #region DLL Import Methods
        /// <summary>
        /// No CharSet is set on these DllImport declarations, so the string arguments are
        /// marshalled as ANSI. The DLL is located by name the first time one of these methods is
        /// called.
        /// </summary>
        [DllImport(@"VRScmd5.dll")]
        public static extern int initcmd2(string serverID, string inits);

        [DllImport(@"VRScmd5.dll")]
        public static extern void termcmd();

        /// <summary>
        /// The results buffer is passed as a writable buffer, and cbBufSize tells the library its
        /// size. Process passes the StringBuilder capacity here so the two agree.
        /// </summary>
        [DllImport(@"VRScmd5.dll")]
        public static extern int ProcessImage(String svInputImagePath, String svContextString, String svOutputImagePath, StringBuilder results, int cbBufSize);

        [DllImport(@"VRScmd5.dll")]
        public static extern void CloseVRS();

        [DllImport(@"VRScmd5.dll")]
        public static extern int OpenVRS(); 

        #endregion


        #region String Constants
        string vrsCmd5Library = string.Empty;
        #endregion
        #region Private Variables
        private bool disposed;
        /// <summary>
        /// Holds the latest code from initcmd2 (through Init) or ProcessImage (through Process). It
        /// is 0 until either one runs.
        /// </summary>
        private int lastVRSError;
        /// <summary>
        /// Holds the text the library wrote into the results buffer during the last Process. It is
        /// empty before the first call.
        /// </summary>
        private string _resultXml = string.Empty;
        /// <summary>
        /// Context string sent to ProcessImage. It defaults to just "@", the prefix
        /// BuildLegacySettingsString starts every settings string with, and the Settings property
        /// replaces it.
        /// </summary>
        private string parameters = "@";
        #endregion
        #region Method: Constructor
        public VRSProcessor()
        {
        }
        #endregion
        #region Method: Initalize
        /// <summary>
        /// Static check that the library initialises. initcmd2's code is returned unchanged, and
        /// only when it is 0 does the method go on to OpenVRS, termcmd and CloseVRS, in that order.
        /// It touches no instance state, so LastVRSError is not updated.
        /// </summary>
        public static int Initalize()
        {
            int vrsReturn = initcmd2("<VRS_SERVER_ID>", "<VRS_LICENSE_KEY>");
            if (vrsReturn == 0)
            {
                OpenVRS();
                termcmd();
                CloseVRS();
            }
            return vrsReturn;
        }
        #endregion
        #region Method: Init
       /// <summary>
       /// Makes the same initcmd2 call as Initalize but stores the code in LastVRSError instead of
       /// returning it. It does not call termcmd; Process makes that call when it finishes.
       /// </summary>
       public void Init()
        {
            lastVRSError = initcmd2("<VRS_SERVER_ID>", "<VRS_LICENSE_KEY>");
        }
        #endregion

        #region Property: Rsult
        /// <summary>
        /// Keeps the previous run's text, even after a failure, until the next Process replaces it.
        /// </summary>
        public String Result
        {
            get
            {
                return _resultXml;
            }
        }

        #endregion

        #region Property: LastVRSError
        public int LastVRSError
        {
            get
            {
                return lastVRSError;
            }
        }
        #endregion

        #region Property: Settings
        /// <summary>
        /// Write-only. The value is used as-is, with no check of its form, as the context string on
        /// every later Process.
        /// </summary>
        public string Settings
        {
            set
            {
                parameters = value;
            }

        }
        #endregion

        #region Public Method: Process
        /// <summary>
        /// Returns the ProcessImage code, which is 0 on success. errorDesc is written only when the
        /// code is nonzero and the description lookup does not throw; otherwise the caller's value
        /// is left as it was. Example: a return of -24 casts to KER_BADPARAM, so errorDesc becomes
        /// "bad parameter" and that text is logged.
        /// </summary>
        public Int32 Process(string inFilePath, string outFilePath, ref string errorDesc)
        {
            // The lock object is one static shared by all code that locks it. Two Process calls on
            // different instances or threads therefore cannot be inside the native library at the
            // same time.
            lock (CriticalSection.syncobject)
            {
                // Capacity of the results buffer in characters. The same number is passed as
                // cbBufSize, so the library is told it has exactly this much room.
                const Int32 BUFFER_SIZE = 1700000;
                // Starts as a single space rather than empty and reserves the full capacity up
                // front. ToString later returns whatever the native call left in the buffer.
                StringBuilder sbResults = new StringBuilder(" ", BUFFER_SIZE);

                // Process
                _logger.Info(string.Format("VRS {0} -> {1}", inFilePath, outFilePath));
                _logger.Debug(string.Format("VRS parameters: {0}", parameters));

                // Start with no return data length
                ProcessImage(null, "@", null, sbResults, BUFFER_SIZE);

                // Call ProcessImage and get the error code
                lastVRSError = ProcessImage(inFilePath, parameters, outFilePath, sbResults, BUFFER_SIZE);
                // Read right after the real call, so Result reflects this run even when the call
                // fails.
                _resultXml = sbResults.ToString();

                // Any nonzero code counts as failure. The comparison is against 0, which is the
                // value of KER_OK.
                if (lastVRSError != Convert.ToInt16(ErrorCode.KER_OK))
                {
                    // Stays empty if the lookup below throws, so the error log line then ends
                    // without a description.
                    string eDesc = string.Empty;
                    // Lookup errors are swallowed so that a code without a readable description is
                    // still logged and returned.
                    try
                    {
                        eDesc = Util.GetEnumDescription((ErrorCode)lastVRSError);
                        errorDesc = eDesc;
                    }
                    catch
                    {
                    }
                    _logger.Error(string.Format("VRS ProcessImage {0} -> {1} returned error {2} {3}", inFilePath, outFilePath, lastVRSError, eDesc));
                }
         
                // Called on every path, success or failure, while still inside the lock. It pairs
                // with the initcmd2 call made by Init.
                termcmd();
                _logger.Debug(string.Format("VRS Result: {0}", _resultXml));
            }
            return lastVRSError;
        }
        #endregion

        #region Destructors
        /// <summary>
        /// The finalizer passes false so that Dispose(bool) can tell it is running from the garbage
        /// collector.
        /// </summary>
        ~VRSProcessor()
        {
            Dispose(false);
        }

        /// <summary>
        /// After Dispose(true), SuppressFinalize keeps the finalizer from running again for an
        /// already disposed object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take yourself off of the Finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records that disposal happened, which makes repeated calls do nothing. An override
        /// needs to call this base version for the flag to be set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
        #endregion
    }
}
