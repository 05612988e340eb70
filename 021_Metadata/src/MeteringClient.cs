/*
 * Keeps one shared client that checks a credential pair against a remote SOAP service, reads two
 * numeric values from the service's configuration data and reports pending usage counters back to
 * it. TryActivate runs first: on a valid reply, or on a server error 500 while such errors have
 * lasted no more than a day, it stores the pair and makes itself the static Instance. GetBalance,
 * GetCredits and RecordUsage depend on that stored pair. Failure timing is shared through
 * LicenseData. LastTimeSendFail, guarded by LockObject, tracks how long server errors have lasted.
 * LastTimeUsageFail and UsageFailCount, guarded by UsageLockObject, track failed usage reports.
 */
using System;
using System.Net;
using System.Threading;

sealed class MeteringClient
{
    private string _param;
    private string _key;
    /// <summary>
    /// Starts at 4096 and becomes 256 on every successful activation. GetState only compares it
    /// with 256, so here it marks the activated state rather than holding a duration.
    /// </summary>
    private int _lib_timeout = 4096;
    /// <summary>
    /// UCType, SoapUser and SoapPass are passed to every SoapUCService this class creates.
    /// </summary>
    private ModeKind UCType = ModeKind.Quaternary;
    private string SoapUser = StringTable.GetTagName(-510263502);
    private string SoapPass = StringTable.GetTagName(-510263537);

    #region Constructors
    public MeteringClient()
    {
    }
    #endregion

    /// <summary>
    /// Replaced by TryActivate on success. It is reset to a fresh client by ResetInstance, by
    /// RecordUsage when validation fails, and after usage reports have failed for a long time. A
    /// fresh client has null _param and _key, so GetBalance and GetCredits throw and RecordUsage
    /// returns at once.
    /// </summary>
    internal static MeteringClient Instance = new MeteringClient();

    #region Public Methods

    public static MeteringClient GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Returns true when the reply passes TestResult, or when the service answers with error 500
    /// and server errors have not yet lasted a day. Null or empty arguments return false without
    /// any call. Any other exception also yields false.
    /// </summary>
    internal bool TryActivate(string param, string key)
    {
        SoapUCService packUC = null;
        ElementList Result = null;
        bool returnType = false;
        bool isRelicenseRun = false;

        try
        {
            if (param != null && key != null && param.Length > 0 && key.Length > 0)
            {
                packUC = new SoapUCService(UCType, SoapUser, SoapPass);
                ElementList result = packUC.Client().GetDefaultConfiguration(StringTable.GetTagName(-510263580), null, null, null, param, key);
                Result = result;
                bool isValid = TestResult(Result);
                if (isValid)
                {
                    _param = param;
                    _key = key;
                    _lib_timeout = 256;
                    // Publishing this object lets the static GetState and GetInstance see the
                    // activated state and the stored credentials.
                    Instance = this;
                }
                returnType = isValid;
                // This is set whenever the call returned without throwing, even when the reply was
                // not valid, and it clears the server-error timestamp below.
                isRelicenseRun = true;
            }
        }
        catch (CodedException ex)
        {
            if (ex.GetCode() == 500)
            {
                bool isEmailSended = false;

                object _lockObject = LicenseData.Instance().LockObject;
                bool _estimationLockTaken = false;
                try
                {
                    Monitor.Enter(_lockObject, ref _estimationLockTaken);
                    // -1 means no server error is pending, so the first 500 records the current
                    // time as the start of the window.
                    if (LicenseData.Instance().LastTimeSendFail[0] == -1)
                        LicenseData.Instance().LastTimeSendFail[0] = DateTime.Now.Ticks;

                    // 864000000000 ticks of 100 ns are 86400 seconds, one day. If the first 500
                    // came at hour 0, a 500 at hour 1 still activates, but a 500 at hour 25 sets
                    // the flag and activation returns false.
                    if (DateTime.Now.Ticks - LicenseData.Instance().LastTimeSendFail[0] > 864000000000)
                        isEmailSended = true;

                }
                finally
                {
                    if (_estimationLockTaken) Monitor.Exit(_lockObject);
                } // lock

                if (!isEmailSended)
                {
                    _param = param;
                    _key = key;
                    _lib_timeout = 256;
                    Instance = this;
                    returnType = true;
                }
            }
        }
        catch (WebException ex)
        {
            // This mirrors the CodedException branch for an HTTP 500 reply. Timeouts and other
            // status codes fall through and leave the result false.
            if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.InternalServerError)
            {
                bool isEmailSended = false;

                object _lockObject = LicenseData.Instance().LockObject;
                bool _estimationLockTaken = false;
                try
                {
                    Monitor.Enter(_lockObject, ref _estimationLockTaken);
                    if (LicenseData.Instance().LastTimeSendFail[0] == -1)
                        LicenseData.Instance().LastTimeSendFail[0] = DateTime.Now.Ticks;

                    if (DateTime.Now.Ticks - LicenseData.Instance().LastTimeSendFail[0] > 864000000000)
                        isEmailSended = true;

                }
                finally
                {
                    if (_estimationLockTaken) Monitor.Exit(_lockObject);
                } // lock

                if (!isEmailSended)
                {
                    _param = param;
                    _key = key;
                    _lib_timeout = 256;
                    Instance = this;
                    returnType = true;
                }
            }
        }
        catch (Exception)
        {
        }

        // Clearing the timestamp only after a real reply restarts the one-day grace window for the
        // next outage.
        if (isRelicenseRun)
        {
            object _lockObject = LicenseData.Instance().LockObject;
            bool _estimationLockTaken = false;
            try
            {
                Monitor.Enter(_lockObject, ref _estimationLockTaken);
                LicenseData.Instance().LastTimeSendFail[0] = -1;
            }
            finally
            {
                if (_estimationLockTaken) Monitor.Exit(_lockObject);
            } // lock
        }

        return returnType;
    }

    /// <summary>
    /// True only when the first element's Name, lowercased, contains any of three tag strings. A
    /// null list, an empty list or a null name give false.
    /// </summary>
    bool TestResult(ElementList result)
    {
        bool returnType = false;
        if (result != null)
        {
            if (result.Count > 0)
            {
                string err = result[0].Name();
                if (err != null)
                {
                    err = err.ToLower();
                    if (err.IndexOf(StringTable.GetTagName(-510263564)) != -1 || err.IndexOf(StringTable.GetTagName(-510263609)) != -1 || err.IndexOf(StringTable.GetTagName(-510263600)) != -1)
                        returnType = true;
                }
            }
        }
        return returnType;
    }

    /// <summary>
    /// Returns Timeout whenever the shared instance is activated, since activation sets the 256
    /// marker. It returns Ok for a fresh or reset instance.
    /// </summary>
    internal static UCLibState GetState()
    {

        if (MeteringClient.Instance != null && MeteringClient.Instance._lib_timeout == 256)
        {
            return UCLibState.Timeout;
        }
        else
        {
            return UCLibState.Ok;
        }
    }

    internal static void ResetInstance()
    {
        MeteringClient.Instance = new MeteringClient();
    }

    /// <summary>
    /// Needs credentials from a successful TryActivate, or it throws InvalidOperationException. It
    /// repeats the validation call, passes Size() of the first element as the id for
    /// GetConfigurations, and returns the value of the first row whose name matches. It returns 0
    /// when no row matches or the configurations are null or empty, and throws when the first reply
    /// is null or empty.
    /// </summary>
    internal decimal GetBalance()
    {
        ElementList data = null;
        SoapUCService packUC = null;

        if (_param == null || _key == null)
            throw new InvalidOperationException(StringTable.GetTagName(-510263632));

        decimal count = default(decimal);

        try
        {
            packUC = new SoapUCService(UCType, SoapUser, SoapPass);
            var res = packUC.Client().GetDefaultConfiguration(StringTable.GetTagName(-510263580), null, null, null, _param, _key);
            data = res;

            if (data != null)
            {
                if (data.Count > 0)
                {
                    ContentRecord item = data[0];

                    var configurations = packUC.Client().GetConfigurations(item.Size());
                    if (configurations != null)
                    {
                        if (configurations.Count > 0)
                        {
                            foreach (RowValue fund in configurations)
                            {
                                // RecordUsage matches this same name for its content-size entry.
                                if (fund.GetName().Equals(StringTable.GetTagName(-510263650)))
                                {
                                    count = fund.GetValue();
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException(StringTable.GetTagName(-510263691));
                }
            }
            else
            {
                throw new InvalidOperationException(StringTable.GetTagName(-510263691));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return count;
    }

    /// <summary>
    /// Works the same way as GetBalance but selects a different row name.
    /// </summary>
    internal decimal GetCredits()
    {
        ElementList data = null;
        SoapUCService packUC = null;

        if (_param == null || _key == null)
            throw new InvalidOperationException(StringTable.GetTagName(-510263632));

        decimal count = default(decimal);

        try
        {
            packUC = new SoapUCService(UCType, SoapUser, SoapPass);
            var res = packUC.Client().GetDefaultConfiguration(StringTable.GetTagName(-510263580), null, null, null, _param, _key);
            data = res;

            if (data != null)
            {
                if (data.Count > 0)
                {
                    ContentRecord item = data[0];

                    var configurations = packUC.Client().GetConfigurations(item.Size());
                    if (configurations != null)
                    {
                        if (configurations.Count > 0)
                        {
                            foreach (RowValue fund in configurations)
                            {
                                // RecordUsage matches this same name for its document-count entry.
                                if (fund.GetName().Equals(StringTable.GetTagName(-510263723)))
                                {
                                    count = fund.GetValue();
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException(StringTable.GetTagName(-510263691));
                }
            }
            else
            {
                throw new InvalidOperationException(StringTable.GetTagName(-510263691));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return count;
    }

    /// <summary>
    /// Sends the content size and document count pending in LicenseData as usage rows. It returns
    /// at once when there are no credentials or when both counters are zero.
    /// </summary>
    internal void RecordUsage()
    {
        ElementList data = null;
        RecordBatch funds = null;
        SoapUCService packUC = null;

        if (_param == null || _key == null)
            return;

        decimal lastFileSize = LicenseData.Instance().GetContentSize();
        long lastFileCount = LicenseData.Instance().GetDocumentCount();

        if (lastFileSize == 0 && lastFileCount == 0)
            return;

        bool isUsagePending = true;
        bool isSendFailed = false;
        bool isCompleted = false;

        try
        {
            packUC = new SoapUCService(UCType, SoapUser, SoapPass);
            var res = packUC.Client().GetDefaultConfiguration(StringTable.GetTagName(-510263580), null, null, null, _param, _key);
            data = res;

            // A failed validation deactivates the shared client. This return also skips all the
            // bookkeeping after the try block, including the calls that put the counters back.
            if (!TestResult(data))
            {
                Instance = new MeteringClient();
                return;
            }

            if (data != null && data.Count > 0 && data[0].Content() != null && data[0].Content().Count > 0 && data[0].Content()[0].GetRecord() != null)
            {
                Record2 subscription = data[0].Content()[0].GetRecord();
                // The subscription is fetched again by configuration id, and the header record
                // with the same id replaces the first one. If info is null or no id matches, the
                // original record is kept.
                DocumentInfo2 info = packUC.Client().GetSubscription(subscription.GetConfigurationId());
                if (info != null)
                {
                    foreach (Record2 record in info.GetHeader())
                    {
                        if (record.GetId() == subscription.GetId())
                        {
                            subscription = record;
                            break;
                        }
                    }
                }

                EntryRecordList entries = new EntryRecordList();
                // Only entries whose counter is positive are kept. For example, with a size of 0
                // and a count of 3, only the count entry is kept.
                foreach (EntryRecord entry in subscription.GetEntries())
                {
                    if (lastFileSize > 0 && entry.GetName().Equals(StringTable.GetTagName(-510263650)))
                        entries.Add(entry);
                    else if (lastFileCount > 0 && entry.GetName().Equals(StringTable.GetTagName(-510263723)))
                        entries.Add(entry);
                }

                if (entries.Count > 0)
                {
                    if (lastFileSize > 0 || lastFileCount > 0)
                    {
                        funds = new RecordBatch();

                        RowValue fund = null;

                        foreach (EntryRecord entry in entries)
                        {
                            if (entry.GetName().Equals(StringTable.GetTagName(-510263650)))
                            {
                                fund = new RowValue();
                                fund.SetEntryId(entry.GetId());
                                fund.SetValue(lastFileSize);
                                // Each row carries data[0].Size() as its subscription id, the same
                                // value passed to AddSubscriptionUsage.
                                fund.SetSubscriptionId(data[0].Size());
                                fund.SetIsRequired(true);
                                funds.Add(fund);
                            }
                            else if (entry.GetName().Equals(StringTable.GetTagName(-510263723)))
                            {
                                fund = new RowValue();
                                fund.SetEntryId(entry.GetId());
                                fund.SetValue((decimal)lastFileCount);
                                fund.SetSubscriptionId(data[0].Size());
                                fund.SetIsRequired(true);
                                funds.Add(fund);
                            }
                        }

                        packUC.Client().AddSubscriptionUsage(data[0].Size(), funds);
                        // Cleared only after AddSubscriptionUsage returns. When no entry matched,
                        // the counters stay pending and are handed back below.
                        isUsagePending = false;
                    }
                }
            }

            // Also reached when nothing was sent because no entry matched. It still clears the
            // server-error window.
            isCompleted = true;
        }
        catch (CodedException ex)
        {
            // A 500 counts as a failed send only once server errors have lasted more than a day.
            // Any other code counts at once.
            if (ex.GetCode() == 500)
            {
                object _lockObject = LicenseData.Instance().LockObject;
                bool _estimationLockTaken = false;
                try
                {
                    Monitor.Enter(_lockObject, ref _estimationLockTaken);
                    if (LicenseData.Instance().LastTimeSendFail[0] == -1)
                        LicenseData.Instance().LastTimeSendFail[0] = DateTime.Now.Ticks;

                    if (DateTime.Now.Ticks - LicenseData.Instance().LastTimeSendFail[0] > 864000000000)
                        isSendFailed = true;
                }
                finally
                {
                    if (_estimationLockTaken) Monitor.Exit(_lockObject);
                } // lock
            }
            else
                isSendFailed = true;
        }
        catch (WebException ex)
        {

            // An HTTP 500 follows the same one-day rule. Every other web error counts as a failure
            // at once.
            if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                if (ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.InternalServerError)
                {
                    object _lockObject = LicenseData.Instance().LockObject;
                    bool _estimationLockTaken = false;
                    try
                    {
                        Monitor.Enter(_lockObject, ref _estimationLockTaken);
                        if (LicenseData.Instance().LastTimeSendFail[0] == -1)
                            LicenseData.Instance().LastTimeSendFail[0] = DateTime.Now.Ticks;

                        if (DateTime.Now.Ticks - LicenseData.Instance().LastTimeSendFail[0] > 864000000000)
                            isSendFailed = true;

                    }
                    finally
                    {
                        if (_estimationLockTaken) Monitor.Exit(_lockObject);
                    } // lock
                }
                else
                    isSendFailed = true;
            }
            else
                isSendFailed = true;
        }
        catch (Exception)
        {

            isSendFailed = true;
        }


        // Whenever nothing was sent, including every exception path, the values read at the start
        // go back through UpdateContentSize and UpdateDocumentCount with false.
        if (isUsagePending)
        {
            LicenseData.Instance().UpdateContentSize(lastFileSize, false);
            LicenseData.Instance().UpdateDocumentCount(lastFileCount, false);
        }

        if (isSendFailed)
        {
            object _lockObject = LicenseData.Instance().UsageLockObject;
            bool _estimationLockTaken = false;
            try
            {
                Monitor.Enter(_lockObject, ref _estimationLockTaken);
                if (LicenseData.Instance().LastTimeUsageFail[0] == -1)
                    LicenseData.Instance().LastTimeUsageFail[0] = DateTime.Now.Ticks;

                LicenseData.Instance().UsageFailCount[0]++;

                // The client is reset only when both limits are passed. An 11th failure 25 hours
                // after the first resets it, while 11 failures within one hour do not.
                if (DateTime.Now.Ticks - LicenseData.Instance().LastTimeUsageFail[0] > 864000000000 && LicenseData.Instance().UsageFailCount[0] > 10)
                    MeteringClient.Instance = new MeteringClient();
            }
            finally
            {
                if (_estimationLockTaken) Monitor.Exit(_lockObject);
            } // lock
        }
        else
        {
            // Any run without a failed send clears the usage-failure window and count, including
            // runs that sent nothing.
            object _lockObject = LicenseData.Instance().UsageLockObject;
            bool _estimationLockTaken = false;
            try
            {
                Monitor.Enter(_lockObject, ref _estimationLockTaken);
                LicenseData.Instance().LastTimeUsageFail[0] = -1;
                LicenseData.Instance().UsageFailCount[0] = 0;
            }
            finally
            {
                if (_estimationLockTaken) Monitor.Exit(_lockObject);
            } // lock
        }

        // The server-error window is cleared only when the try block ran to its end.
        if (isCompleted)
        {
            object _lockObject = LicenseData.Instance().LockObject;
            bool _estimationLockTaken = false;
            try
            {
                Monitor.Enter(_lockObject, ref _estimationLockTaken);
                LicenseData.Instance().LastTimeSendFail[0] = -1;
            }
            finally
            {
                if (_estimationLockTaken) Monitor.Exit(_lockObject);
            } // lock
        }
    }
    #endregion
}
