/*
 * Tracks where a fax stands in processing by writing text into Fax.Comments and reading it back.
 * SetTimeStamp and MarkToDelete write comments from the format masks, prefixed with a bracketed
 * instance id. GetFaxStatus sorts comments into free, deleted or timestamped, then parses the
 * timestamp and timeout with one of two regexes and compares them with a server time supplied by
 * the caller. Comments that begin directly with the KCFax: marker use a bracketless layout with
 * slash-separated date numbers; bracket-prefixed comments carry a 20-character stamp. The
 * processing and expiry windows come from static fields that stay zero until SetTimeouts is
 * called, and every caller in the process shares them.
 */
using System;
using System.Text.RegularExpressions;

using Fax.WebApi;

namespace RightFaxDotNet
{
    class FaxStatus
    {
        /// <summary>
        /// Result type of GetFaxStatus. RFS_NULL is returned both for a null fax and for a
        /// timestamped comment whose action marker matches no branch.
        /// </summary>
        public enum ERFaxStatus
        {
            RFS_FREE = 0x0, // Fax.Comments is empty -> not reserved for processing instance 
            RFS_RESERVED,   // Fax.Comments contains timestamp of just reserving fax for processing (not yet returned to RFax client)
            RFS_FETCHED,    // Fax.Comments contains timestamp of fetching fax from processing instance to RFax (awaiting confirmation)
            RFS_DELAYED,    // Fax.Comments contains timestamp of receiving retry request and will be free after retry interval expired
            RFS_DELETE,     // Fax.Comments contains delete marker ...
            RFS_PROCESSED,  // Fax.Comments contains timestamp of confirmed processed fax
            RFS_CONFIRMTIMEOUT, // Fax.Comments contains timestamp of CONFIRM_TIMEOUT (but fax could be processed after timeout)
            RFS_DELAYEDTIMEOUT, // Fax.Comments contains timestamp of RETRY_INTERVAL timeout (but fax could be processed after timeout)
            RFS_RESERVEDTIMEOUT, // Fax.Comments contains timestamp of RESERVE_TIMEOUT (but fax could be processed after timeout)

            RFS_EXPIRY_PENDING, // FAX_CONFIRM_TIMEOUT, FAX_RETRY_INTERVAL, FAX_RESERVE_TIMEOUT + FAX_EXPIRY_TIMEOUT is not over.
            RFS_EXPIRED,  // FAX_CONFIRM_TIMEOUT, FAX_RETRY_INTERVAL, FAX_RESERVE_TIMEOUT + FAX_EXPIRY_TIMEOUT is over
            RFS_NULL, // Error in Fax status
        };

        /// <summary>
        /// Produced by the IsFaxTimeout overloads as successive time windows after the stamp. The
        /// bracketless overload only ever yields Waiting or ProcessAfterTimeout.
        /// </summary>
        public enum FaxState
        {
            Waiting,
            ProcessAfterTimeout,
            ProcessingOver,
            Expired
        };

        /// <summary>
        /// These pieces build both the masks that are written and the substrings and regexes that
        /// GetFaxStatus matches, so changing one also changes which comments already stored on
        /// faxes are still recognized.
        /// </summary>
        private const string TIMESTAMP_MARKER       = "KCFax:";
        private const string TIME_MARKER            = "at ";
        private const string TIMEOUT_MARKER         = "for ";
        private const string TIMESTAMP_DELIM        = ",";
        private const string CONFIRM_MARKER         = "fetched ";
        private const string WAIT_MARKER            = "delayed ";
        private const string DELETED_MARKER         = "marked to delete";
        private const string RESERVED_MARKER        = "reserved ";

        /// <summary>
        /// {0} is the instance id inside the brackets, {1} the stamp from SetTimeStamp and {2} the
        /// timeout in seconds. The result is read back by TIMESTAMP_GETTIMESTAMP_REGEX, whose .+
        /// swallows the text between the stamp and " for ".
        /// </summary>
        public const string TIMESTAMP_MASK_FETCHED          = "[{0}]" + TIMESTAMP_MARKER + CONFIRM_MARKER   + TIME_MARKER + "{1}" + TIMESTAMP_DELIM + "awaitConfirm" + " "   + TIMEOUT_MARKER + "{2}s";
        public const string TIMESTAMP_MASK_DELAYED          = "[{0}]" + TIMESTAMP_MARKER + WAIT_MARKER      + TIME_MARKER + "{1}" + TIMESTAMP_DELIM + "awaitRetry" + " "     + TIMEOUT_MARKER + "{2}s";
        public const string TIMESTAMP_MASK_RESERVED         = "[{0}]" + TIMESTAMP_MARKER + RESERVED_MARKER  + TIME_MARKER + "{1}" + TIMESTAMP_DELIM + "awaitFetch" + " "     + TIMEOUT_MARKER + "{2}s";

        /// <summary>
        /// Bracketless layout: {0} takes the date and {1} the timeout. The deleted mask has no time
        /// part and is detected by substring in GetFaxStatus.
        /// </summary>
        public const string TIMESTAMP_MASK_FETCHED_COMAPI   = TIMESTAMP_MARKER + CONFIRM_MARKER + TIME_MARKER + "{0}" + "UTC" + TIMESTAMP_DELIM + "awaiting confirm" + " "   + TIMEOUT_MARKER + "{1}" + " sec";
        public const string TIMESTAMP_MASK_DELAYED_COMAPI   = TIMESTAMP_MARKER + WAIT_MARKER + TIME_MARKER + "{0}" + "UTC" + TIMESTAMP_DELIM + "wait"         + " "   + TIMEOUT_MARKER + "{1} sec before retry";
        public const string TIMESTAMP_MASK_DELETED_COMAPI   = TIMESTAMP_MARKER + DELETED_MARKER;

        /// <summary>
        /// Groups: 1 is the instance id (1 to 8 non-space characters), 2 the action word, 3 the
        /// 20-character stamp and 4 the timeout. With group 0 that makes the 5 groups GetTimeStamp
        /// checks for. The greedy .+ backtracks to the last " for " that is followed by digits.
        /// </summary>
        public const string TIMESTAMP_GETTIMESTAMP_REGEX    = @"^\[(\S{1,8})\]" + TIMESTAMP_MARKER + @"(fetched|delayed|reserved)" + " " + TIME_MARKER + @"(\S{20})" + @".+" + " " + TIMEOUT_MARKER + @"([0-9]+)";
        /// <summary>
        /// Groups: 1 is the action, 2 to 4 are three slash-separated numbers, 5 to 7 are hour,
        /// minute and second, and 8 is the timeout. With group 0 that makes 9.
        /// </summary>
        public const string TIMESTAMP_GETTIMESTAMP_REGEX_COMAPI = @"^" + TIMESTAMP_MARKER + @"(fetched|delayed|reserved)" + " " + TIME_MARKER + @"(\d+)/(\d+)/(\d+) (\d+):(\d+):(\d+) UTC" + @"," + @".+" + " " + TIMEOUT_MARKER + @"([0-9]+)";

        /// <summary>
        /// Seconds added after a comment's own timeout: the first bounds the ProcessAfterTimeout
        /// window and the second the ProcessingOver window after it. Both are static, so one call
        /// to SetTimeouts applies to every fax.
        /// </summary>
        private static int _processingTimeout;
        private static int _expiryTimeout;

        /// <summary>
        /// With both values left at 0, a bracketed fax past its own timeout jumps straight from
        /// Waiting to Expired.
        /// </summary>
        public static void SetTimeouts(int processingTimeout, int expiryTimeout)
        {
            _processingTimeout = processingTimeout;
            _expiryTimeout = expiryTimeout;
        }

        /// <summary>
        /// Overwrites any existing comment, a pending timestamp included, with the bracketed id
        /// followed by the delete marker. A null fax is ignored.
        /// </summary>
        public static void MarkToDelete(Fax fax, string instanceUniqueId)
        {
            if(fax != null)
            {
                fax.Comments = string.Format("[{0}]" + TIMESTAMP_MASK_DELETED_COMAPI, instanceUniqueId);
            }
        }

        // returns true if fax must be reserved for processing
        // fax.Comments contains ...
        //  timestamp ("KCFax:fetched at <date>,awaitConfirm for <timeout>s") -> fetched from processing instance
        //  timestamp ("KCFax:delayed at <date>,awaitRetry for <timeout>s") -> waiting to retry after failed processing
        //  timestamp ("KCFax:reserved at <date>,awaitFetch for <timeout>s") -> reserved for processing
        //  delete marker ("KCFax:marked to delete") -> marked for deletion by api.GetFailedFaxDocuments()
        public static ERFaxStatus GetFaxStatus(Fax fax, string instanceUnqueId, ref string faxInstanceUniqueId, DateTime currentServerTime)
        {
            // Branches below that match no known marker leave this value unchanged.
            ERFaxStatus retVal = ERFaxStatus.RFS_NULL;

            // Reset on every call so a value from an earlier call can't leak out; only the
            // bracketed path fills it.
            faxInstanceUniqueId = string.Empty;
            string faxId = string.Empty;
            string faxUniqueId = string.Empty;

            if (fax != null)
            {
                faxId = fax.Id;
                faxUniqueId = fax.UniqueId;

                string comments = fax.Comments;
                if(!string.IsNullOrEmpty(fax.Comments))
                {
                    // Checked first because the delete marker also contains TIMESTAMP_MARKER and
                    // would otherwise fall into the timestamp branches. string.Format("{0}", x)
                    // just yields x.
                    if (comments.Contains(string.Format("{0}", TIMESTAMP_MASK_DELETED_COMAPI)))
                    {
                        retVal = ERFaxStatus.RFS_DELETE;
                    }
                    else if(!(comments.Contains(TIMESTAMP_MARKER)) )
                    {
                        // Non-empty text without the KCFax: marker counts as free, the same as an
                        // empty comment.
                        retVal = ERFaxStatus.RFS_FREE;
                    }
                    else
                    {
                        if (comments.StartsWith(TIMESTAMP_MARKER))
                        {
                            // for compatibility to KCFax - check if comments starts with TIMESTAMP_MARKER
                            FaxState state = IsFaxTimeout(fax, currentServerTime);

                            // Only fetched and delayed are recognized in this layout. A
                            // bracketless reserved comment stays RFS_NULL unless the timeout check
                            // below replaces it.
                            if (comments.Contains(string.Format("{0}", TIMESTAMP_MARKER + CONFIRM_MARKER)))
                            {
                                retVal = ERFaxStatus.RFS_FETCHED;
                            }
                            else if (comments.Contains(string.Format("{0}", TIMESTAMP_MARKER + WAIT_MARKER)))
                            {
                                retVal = ERFaxStatus.RFS_DELAYED;
                            }

                            // The two-argument IsFaxTimeout returns only Waiting or
                            // ProcessAfterTimeout, so any elapsed timeout goes straight to
                            // RFS_EXPIRED, with no timeout or expiry-pending stage. A comment the
                            // regex can't parse counts as Waiting and keeps its marker-based
                            // status.
                            if (state != FaxState.Waiting)
                            {
                                retVal = ERFaxStatus.RFS_EXPIRED;
                                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetFaxStatus CompatMode  FaxId={0} FaxStatus={1}", faxId, retVal.ToString());
                            }
                        }
                        else
                        {
                            FaxState state = IsFaxTimeout(fax, instanceUnqueId, ref faxInstanceUniqueId, currentServerTime);

                            // Expiry states are tested before the action marker, so they apply to
                            // fetched, delayed and reserved alike. Example with timeout 60,
                            // processing 300 and expiry 600: 400 s after the stamp gives
                            // RFS_EXPIRY_PENDING, and from 960 s on the result is RFS_EXPIRED.
                            if (state == FaxState.ProcessingOver)
                            {
                                retVal = ERFaxStatus.RFS_EXPIRY_PENDING;
                                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetFaxStatus ExpiryPending InstId={0} FaxInstId={1} FaxId={2} FaxStatus={3}", instanceUnqueId, faxInstanceUniqueId, faxId, retVal.ToString());
                            }
                            else if (state == FaxState.Expired)
                            {
                                retVal = ERFaxStatus.RFS_EXPIRED;
                                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetFaxStatus Expired InstId={0} FaxInstId={1} FaxId={2} FaxStatus={3}", instanceUnqueId, faxInstanceUniqueId, faxId, retVal.ToString());
                            }
                            else if (comments.Contains(string.Format("]{0}", TIMESTAMP_MARKER + CONFIRM_MARKER)))
                            {
                                // Only Waiting or ProcessAfterTimeout can reach here. The "]"
                                // prefix in the test ties the marker to the bracketed layout.
                                switch (state)
                                {
                                    case FaxState.Waiting:
                                        retVal = ERFaxStatus.RFS_FETCHED;
                                        break;

                                    case FaxState.ProcessAfterTimeout:
                                        retVal = ERFaxStatus.RFS_CONFIRMTIMEOUT;
                                        Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetFaxStatus ConfirmTimeout InstId={0} FaxInstId={1} FaxId={2} FaxStatus={3}", instanceUnqueId, faxInstanceUniqueId, faxId, retVal.ToString());
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else if (comments.Contains(string.Format("]{0}", TIMESTAMP_MARKER + WAIT_MARKER)))
                            {
                                switch (state)
                                {
                                    case FaxState.Waiting:
                                        retVal = ERFaxStatus.RFS_DELAYED;
                                        break;

                                    case FaxState.ProcessAfterTimeout:
                                        retVal = ERFaxStatus.RFS_DELAYEDTIMEOUT;
                                        Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetFaxStatus DelayedTimeout InstId={0} FaxInstId={1} FaxId={2} FaxStatus={3}", instanceUnqueId, faxInstanceUniqueId, faxId, retVal.ToString());
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else if (comments.Contains(string.Format("]{0}", TIMESTAMP_MARKER + RESERVED_MARKER)))
                            {
                                switch (state)
                                {
                                    case FaxState.Waiting:
                                        retVal = ERFaxStatus.RFS_RESERVED;
                                        break;

                                    case FaxState.ProcessAfterTimeout:
                                        retVal = ERFaxStatus.RFS_RESERVEDTIMEOUT;
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    retVal = ERFaxStatus.RFS_FREE;
                }
            }
            else
            {
                retVal = ERFaxStatus.RFS_NULL;
            }

            Trace.WriteStr(Trace.TraceIds.General_40, "RFaxNet.GetFaxStatus InstId={0} FaxInstId={1} FaxId={2} UniqueId={3} FaxStatus={4}", instanceUnqueId, faxInstanceUniqueId, faxId, faxUniqueId, retVal.ToString());
            return retVal;
        }

        /// <summary>
        /// Bracketless check that ignores the static windows. It returns Waiting up to and
        /// including stamp plus timeout and ProcessAfterTimeout strictly after; an unparseable
        /// comment stays Waiting.
        /// </summary>
        private static FaxState IsFaxTimeout(Fax fax, DateTime currentServerTime)
        {
            FaxState retVal = FaxState.Waiting;

            DateTime? timestamp = null;

            int timeout = 0;
            if(GetTimeStamp(fax, ref timestamp, ref timeout))
            {
                if(currentServerTime > timestamp.Value.AddSeconds(timeout))
                {
                    retVal = FaxState.ProcessAfterTimeout;
                }
                else
                {
                    retVal = FaxState.Waiting;
                }
            }
            
            return retVal;
        }

        private static FaxState IsFaxTimeout(Fax fax, string instanceUniqueId, ref string faxInstanceUniqueId, DateTime currentServerTime)
        {
            FaxState retVal = FaxState.Waiting;

            DateTime? timestamp = null;

            int timeout = 0;
            if (GetTimeStamp(fax, ref faxInstanceUniqueId, ref timestamp, ref timeout))
            {
                DateTime now = currentServerTime;

                // Stamp T, own timeout t, processing p, expiry e: up to T+t is Waiting, (T+t,
                // T+t+p) is ProcessAfterTimeout, [T+t+p, T+t+p+e) is ProcessingOver, and anything
                // later is Expired.
                if(now > timestamp.Value.AddSeconds(timeout))
                {
                    if (now < timestamp.Value.AddSeconds(timeout + _processingTimeout))
                    {
                        retVal = FaxState.ProcessAfterTimeout;
                    }
                    else if (now < timestamp.Value.AddSeconds(timeout + _processingTimeout + _expiryTimeout))
                    {
                        retVal = FaxState.ProcessingOver;
                    }
                    else
                    {
                        retVal = FaxState.Expired;
                    }
                }
                else
                {
                    retVal = FaxState.Waiting;
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Replaces Comments using one of the bracketed masks. In the pattern, 'T' and 'Z' are
        /// literal, which gives a 20-character stamp that fits (\S{20}). The time is written
        /// exactly as passed in.
        /// </summary>
        public static void SetTimeStamp(Fax fax, string instanceUniqueId, int timeout, string formatString, DateTime currentServerTime)
        {
            DateTime now = currentServerTime;
            string isoTimestamp = "yyyy-MM-ddTHH:mm:ssZ";
            string dateString = now.ToString(isoTimestamp);

            fax.Comments = string.Format(formatString, instanceUniqueId, dateString, timeout);
        }

        /// <summary>
        /// Bracketless parser; callers only reach it with non-empty Comments. When the regex fails
        /// it traces the comment and returns false, leaving timeStamp and timeout untouched.
        /// </summary>
        private static bool GetTimeStamp(Fax fax, ref DateTime? timeStamp, ref int timeout)
        {
            string comments = fax.Comments;

            bool retVal = false;

            // among string comments search for timestamp defined by TIMESTAMP_GETTIMESTAMP_REGEX_COMAPI, like  
            // KCFax:fetched at 4/3/2019 7:01:14 UTC,awaiting confirm for 3600 sec
            Regex rgxTimeStamp = new Regex(TIMESTAMP_GETTIMESTAMP_REGEX_COMAPI);

            Match match = rgxTimeStamp.Match(comments);
            
            if (match.Success)
            {
                if (match.Groups.Count >= 9)
                {
                    string dayStr = match.Groups[2].Value;
                    string monthStr = match.Groups[3].Value;
                    string yearStr = match.Groups[4].Value;
                    string hourStr = match.Groups[5].Value;
                    string minuteStr = match.Groups[6].Value;
                    string secondStr = match.Groups[7].Value;
                    string timeoutStr = match.Groups[8].Value;

                    // Group 2 is used as the day, 3 as the month and 4 as the year. An
                    // out-of-range field makes the constructor throw, and int.Parse throws on
                    // numbers too large for int; neither is caught here.
                    DateTime _timestamp = new DateTime(int.Parse(yearStr), int.Parse(monthStr), int.Parse(dayStr), int.Parse(hourStr), int.Parse(minuteStr), int.Parse(secondStr));
                    
                    timeStamp = _timestamp;
                    // The timestamp is already assigned, so the result depends only on the timeout
                    // parse; if that fails, timeout becomes 0 and the result is false.
                    retVal = int.TryParse(timeoutStr, out timeout);
                }
            }
            else
            {
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetTimeStamp parsing error comment={0}", comments);
            }

            return retVal;
        }

        /// <summary>
        /// Bracketed parser. The instance id is cleared first and then set from group 1 before the
        /// date is parsed, so it survives a date that fails to parse.
        /// </summary>
        private static bool GetTimeStamp(Fax fax, ref string faxInstanceUniqueId, ref DateTime? timeStamp, ref int timeout)
        {
            string comments = fax.Comments;

            bool retVal = false;
            faxInstanceUniqueId = string.Empty;

            // among string comments search for timestamp defined by depricated TIMESTAMP_GETTIMESTAMP_REGEX
            // compatibility
            Regex rgxTimeStamp = new Regex(TIMESTAMP_GETTIMESTAMP_REGEX);

            Match match = rgxTimeStamp.Match(comments);

            if (match.Success)
            {
                if (match.Groups.Count >= 5)
                {
                    faxInstanceUniqueId = match.Groups[1].Value;

                    string timestampStr = match.Groups[3].Value;
                    string timeoutStr = match.Groups[4].Value;

                    DateTime _timestamp;

                    // A null provider means the current culture is used. RoundtripKind keeps the
                    // trailing Z as UTC kind. On failure the method returns false and timeStamp
                    // stays null.
                    retVal = DateTime.TryParse(timestampStr, null, System.Globalization.DateTimeStyles.RoundtripKind, out _timestamp);

                    if (retVal)
                    {
                        timeStamp = _timestamp;
                        retVal = int.TryParse(timeoutStr, out timeout);
                    }
                }
            }
            else
            {
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.GetTimeStamp parsing error comment={0}", comments);
            }

            return retVal;
        }
    }
}
