/*
 * Keeps one shared licence object that activates against a remote service, reads two amounts back
 * from it and reports locally collected usage totals to it. Activate, GetBalance, GetBonus and
 * ReportUsage each build a fresh ThemeBinding from the endpoint, address and key fields, and each
 * first fetches the module list for the stored name and code. The static instance is pointed at an
 * activated object by Activate, and is replaced with a new unactivated object by Reset, by a
 * disallowed module or by repeated report failures. Failure timing is shared through UsageTracker:
 * nextCheckTicks, under nextLock, records when HTTP 500 failures began, while lastSentTicks and
 * countSlots, under slotLock, count failed reports. Activate must succeed first, because otherwise
 * the other calls throw or return at once.
 */
using System;
using System.Collections.Generic;
using System.Net;

internal sealed class BalanceSync
{
    /// <summary>
    /// Set only by a successful or grace-period activation; while it is null, GetBalance and
    /// GetBonus throw and ReportUsage does nothing.
    /// </summary>
    private string licenseName;
    private string licenseCode;
    /// <summary>
    /// Starts at 4096; only the value 256, which activation sets, makes IsActivated report
    /// Activated.
    /// </summary>
    private int status = 4096;
    private Container endpoint = Container.ebo;
    private string serviceAddress = StringTable2.fmp(1901580042);
    private string serviceKey = StringTable2.fmp(1901580071);

    public BalanceSync()
        : base()
    {
        this.endpoint = Container.ebo;
        this.serviceAddress = StringTable2.fmp(1901580042);
        this.serviceKey = StringTable2.fmp(1901580071);
    }

    /// <summary>
    /// Activate points this at the object it was called on, while Reset and ReportUsage swap in a
    /// new unactivated object, so references taken earlier from GetInstance keep their old state.
    /// </summary>
    internal static BalanceSync instance = new BalanceSync();

    /// <summary>
    /// Returns the shared instance.
    /// </summary>
    public static BalanceSync GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Returns true when the first module label passes IsModuleAllowed, or when the service answers
    /// HTTP 500 and the first such failure is no more than a day old. Null or empty arguments
    /// return false without any request, and any other failure also returns false.
    /// </summary>
    internal bool Activate(string licenseName, string licenseCode)
    {
        bool result = false;
        bool connectionError = false;
        try
        {
            if (!(licenseName == null) && !(licenseCode == null)
                && !(licenseName.Length == 0) && !(licenseCode.Length == 0))
            {
                ThemeBinding manager = new ThemeBinding(this.endpoint, this.serviceAddress, this.serviceKey);
                SectionCollection moduleList = manager.CreateView().amv(StringTable2.fmp(1901579968), (List<string>)null, (int?)null, (int?)null, licenseName, licenseCode);
                bool allowed = IsModuleAllowed(moduleList);
                if (allowed)
                {
                    this.licenseName = licenseName;
                    this.licenseCode = licenseCode;
                    this.status = 256;
                    // Makes this object the shared one, so IsActivated reports the result even
                    // when Activate was called on a fresh BalanceSync.
                    instance = this;
                }
                result = allowed;
                // Reached only when the request itself completed, whether or not the module was
                // allowed; this clears the 500-failure clock below.
                connectionError = true;
            }
        }
        catch (ErrorCodeException codeEx)
        {
            // A 500 answer starts a grace window. The first failure stamps nextCheckTicks, and
            // until 864000000000 ticks (24 hours at 100 ns per tick) have passed, the credentials
            // are accepted as if activated. Example: failures at 09:00 and 20:00 succeed, but one
            // at 09:01 the next day returns false.
            if (codeEx.ErrorCode() == 500)
            {
                bool licenseValid = false;
                lock (UsageTracker.Instance().nextLock)
                {
                    if (UsageTracker.Instance().nextCheckTicks[0] == -1)
                    {
                        UsageTracker.Instance().nextCheckTicks[0] = DateTime.Now.Ticks;
                    }
                    if (DateTime.Now.Ticks - UsageTracker.Instance().nextCheckTicks[0] > 864000000000L)
                    {
                        licenseValid = true;
                    }
                }
                if (!licenseValid)
                {
                    this.licenseName = licenseName;
                    this.licenseCode = licenseCode;
                    this.status = 256;
                    instance = this;
                    result = true;
                }
            }
        }
        catch (WebException licEx)
        {
            // Same grace window as above, for a 500 reported by the HTTP stack rather than by
            // ErrorCodeException.
            if (licEx.Status == WebExceptionStatus.ProtocolError && licEx.Response != null && ((HttpWebResponse)licEx.Response).StatusCode == HttpStatusCode.InternalServerError)
            {
                bool licenseValid = false;
                lock (UsageTracker.Instance().nextLock)
                {
                    if (UsageTracker.Instance().nextCheckTicks[0] == -1)
                    {
                        UsageTracker.Instance().nextCheckTicks[0] = DateTime.Now.Ticks;
                    }
                    if (DateTime.Now.Ticks - UsageTracker.Instance().nextCheckTicks[0] > 864000000000L)
                    {
                        licenseValid = true;
                    }
                }
                if (!licenseValid)
                {
                    this.licenseName = licenseName;
                    this.licenseCode = licenseCode;
                    this.status = 256;
                    instance = this;
                    result = true;
                }
            }
        }
        catch (Exception)
        {
            // Any other failure leaves result false and the 500 clock untouched.
            connectionError = false;
        }
        // Resetting to -1 means the next 500 failure starts a new 24-hour window.
        if (connectionError)
        {
            lock (UsageTracker.Instance().nextLock)
            {
                UsageTracker.Instance().nextCheckTicks[0] = -1;
            }
        }
        return result;
    }

    /// <summary>
    /// Looks only at the first entry's label, lower-cased, and accepts it when it contains any of
    /// three table strings; a null or empty list or a null label gives false.
    /// </summary>
    private bool IsModuleAllowed(SectionCollection moduleList)
    {
        bool allowed = false;
        if (moduleList != null && moduleList.Count > 0)
        {
            string moduleStatus = moduleList[0].GetLabel();
            if (moduleStatus != null)
            {
                moduleStatus = moduleStatus.ToLower();
                if (moduleStatus.IndexOf(StringTable2.fmp(1901579983)) != -1 || moduleStatus.IndexOf(StringTable2.fmp(1901580026)) != -1 || moduleStatus.IndexOf(StringTable2.fmp(1901580011)) != -1)
                {
                    allowed = true;
                }
            }
        }
        return allowed;
    }

    /// <summary>
    /// Checks the shared instance, not the object a caller may hold.
    /// </summary>
    internal static cx IsActivated()
    {
        return BalanceSync.instance != null && BalanceSync.instance.status == 256 ? cx.Activated : cx.NotActivated;
    }

    /// <summary>
    /// Replaces the shared object with one whose status is not 256, so IsActivated reports
    /// NotActivated until the next successful Activate.
    /// </summary>
    internal static void Reset()
    {
        instance = new BalanceSync();
    }

    /// <summary>
    /// Fetches the module list, then the data points for the first module's offset, and returns the
    /// value of the first point whose label is the table string ReportUsage uses for units. The
    /// result is zero when no such point exists or the data is empty. An empty module list throws
    /// InvalidOperationException, as does a call made before activation.
    /// </summary>
    internal decimal GetBalance()
    {
        if (this.licenseName == null || this.licenseCode == null)
            throw new InvalidOperationException(StringTable2.fmp(1901579915));
        decimal result = new decimal(0);

        try
        {
            ThemeBinding manager = new ThemeBinding(this.endpoint, this.serviceAddress, this.serviceKey);
            SectionCollection moduleList = manager.CreateView().amv(StringTable2.fmp(1901579968), (List<string>)null, (int?)null, (int?)null, this.licenseName, this.licenseCode);
            if (moduleList != null && moduleList.Count > 0)
            {
                ContextHolder moduleDetails = moduleList[0];
                NodeCollection moduleData = manager.CreateView().mqc(moduleDetails.GetOffset());
                if (moduleData != null && moduleData.Count > 0)
                {
                    foreach (DataPoint md in moduleData)
                    {
                        if (md.njj().Equals(StringTable2.fmp(1901579861)))
                        {
                            result = md.njg();
                            break;
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException(StringTable2.fmp(1901579852));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return result;
    }

    /// <summary>
    /// Same lookup as GetBalance, but for the label ReportUsage uses for document counts.
    /// </summary>
    internal decimal GetBonus()
    {
        if (this.licenseName == null || this.licenseCode == null)
            throw new InvalidOperationException(StringTable2.fmp(1901579915));
        decimal result = new decimal(0);

        try
        {
            ThemeBinding manager = new ThemeBinding(this.endpoint, this.serviceAddress, this.serviceKey);
            SectionCollection moduleList = manager.CreateView().amv(StringTable2.fmp(1901579968), (List<string>)null, (int?)null, (int?)null, this.licenseName, this.licenseCode);
            if (moduleList != null && moduleList.Count > 0)
            {
                ContextHolder moduleDetails = moduleList[0];
                NodeCollection moduleData = manager.CreateView().mqc(moduleDetails.GetOffset());
                if (moduleData != null && moduleData.Count > 0)
                {
                    foreach (DataPoint md in moduleData)
                    {
                        if (md.njj().Equals(StringTable2.fmp(1901579884)))
                        {
                            result = md.njg();
                            break;
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException(StringTable2.fmp(1901579852));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return result;
    }

    /// <summary>
    /// Takes the unit and document totals out of UsageTracker and sends them to the service against
    /// the first module; on failure it hands them back to the tracker and counts the failure.
    /// Nothing is sent before activation or when both totals are zero.
    /// </summary>
    internal void ReportUsage()
    {
        if (this.licenseName == null || this.licenseCode == null)
            return;

        SectionCollection moduleList;
        // Stays true unless the final update call succeeds, so every path that reaches the end
        // without sending returns the totals to the tracker below.
        bool connectionError = true;
        bool licenseError = false;
        decimal soldUnits = UsageTracker.Instance().TakeDecimalTotal();
        long soldDocs = UsageTracker.Instance().TakeLongTotal();
        if (soldUnits == new decimal(0) && soldDocs == 0)
            return;

        DataPoint md;
        DataPoint md1;
        ItemCollection moduleData;
        ThemeBinding manager;
        NodeCollection uds = null;

        licenseError = false;
        bool licensevalid = false;
        try
        {
            manager = new ThemeBinding(this.endpoint, this.serviceAddress, this.serviceKey);
            moduleList = manager.CreateView().amv(StringTable2.fmp(1901579968), (List<string>)null, (int?)null, (int?)null, this.licenseName, this.licenseCode);
            // A disallowed module deactivates the shared object. Returning here also skips the
            // code after the try, so the totals taken above are not handed back and the failure
            // counters stay as they are.
            if (!this.IsModuleAllowed(moduleList))
            {
                instance = new BalanceSync();
                return;
            }

            // Every link in the chain to the first setting's entry is checked. When one is missing
            // nothing is sent, yet licensevalid is still set and the failure counters are cleared.
            if (moduleList != null && moduleList.Count > 0 && moduleList[0].GetSettings() != null && moduleList[0].GetSettings().Count > 0 && moduleList[0].GetSettings()[0].nvz() != null)
            {
                EntryInfo2 productDetails = moduleList[0].GetSettings()[0].nvz();
                // Fetches the product by the entry's length and swaps in its detail with the same
                // offset, keeping the entry from the settings when the product or a match is
                // absent.
                RecordInfo2 product = manager.CreateView().amv(productDetails.GetLength());
                if (product != null)
                {
                    foreach (EntryInfo2 cur in product.GetDetails())
                    {
                        if (cur.GetOffset() == productDetails.GetOffset())
                        {
                            productDetails = cur;
                            break;
                        }
                    }
                }
                moduleData = new ItemCollection();
                // Keeps only payload items whose label matches a positive total, so a zero unit or
                // document total sends no point for it.
                foreach (TaggedValue m in productDetails.GetPayload())
                {
                    if (soldUnits > new decimal(0) && m.Label().Equals(StringTable2.fmp(1901579861)))
                    {
                        moduleData.Add(m);
                    }
                    else if (soldDocs > 0 && m.Label().Equals(StringTable2.fmp(1901579884)))
                    {
                        moduleData.Add(m);
                    }
                }

                if (moduleData != null && moduleData.Count > 0)
                {
                    if (soldUnits > new decimal(0) || soldDocs > 0)
                    {
                        uds = new NodeCollection();
                        foreach (TaggedValue item in moduleData)
                        {
                            if (item.Label().Equals(StringTable2.fmp(1901579861)))
                            {
                                // Each point carries the item's number, the amount, the first
                                // module's offset and true, in that call order.
                                md = new DataPoint();
                                md.efh(item.Number());
                                md.efg(soldUnits);
                                md.efg(moduleList[0].GetOffset());
                                md.efg(true);
                                uds.Add(md);
                            }
                            else if (item.Label().Equals(StringTable2.fmp(1901579884)))
                            {
                                md1 = new DataPoint();
                                md1.efh(item.Number());
                                md1.efg((decimal)soldDocs);
                                md1.efg(moduleList[0].GetOffset());
                                md1.efg(true);
                                uds.Add(md1);
                            }
                        }
                        try
                        {
                            // Only this call's success clears connectionError.
                            manager.CreateView().amv(moduleList[0].GetOffset(), uds);
                            connectionError = false;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
            }
            licensevalid = true;
        }
        catch (ErrorCodeException codeEx)
        {
            // A 500 counts as a report failure only after the 24-hour window opened by the first
            // 500 has passed. Earlier 500s leave licenseError false, which clears the failure
            // count below, while the totals still go back to the tracker.
            if (codeEx.ErrorCode() == 500)
            {
                bool licenseValid = false;
                lock (UsageTracker.Instance().nextLock)
                {
                    if (UsageTracker.Instance().nextCheckTicks[0] == -1)
                    {
                        UsageTracker.Instance().nextCheckTicks[0] = DateTime.Now.Ticks;
                    }
                    if (DateTime.Now.Ticks - UsageTracker.Instance().nextCheckTicks[0] > 864000000000L)
                    {
                        licenseValid = true;
                    }
                }
                if (licenseValid)
                {
                    licenseError = true;
                }
            }
            else
            {
                // Any other error code counts as a failure at once.
                licenseError = true;
            }
        }
        catch (WebException licEx)
        {
            // Mirrors the ErrorCodeException branch: only a protocol error with a 500 response
            // gets the grace window, and every other web failure counts at once.
            if (licEx.Status == WebExceptionStatus.ProtocolError)
            {
                if (licEx.Response != null && ((HttpWebResponse)licEx.Response).StatusCode == HttpStatusCode.InternalServerError)
                {
                    bool licenseValid = false;
                    lock (UsageTracker.Instance().nextLock)
                    {
                        if (UsageTracker.Instance().nextCheckTicks[0] == -1)
                        {
                            UsageTracker.Instance().nextCheckTicks[0] = DateTime.Now.Ticks;
                        }
                        if (DateTime.Now.Ticks - UsageTracker.Instance().nextCheckTicks[0] > 864000000000L)
                        {
                            licenseValid = true;
                        }
                    }
                    if (licenseValid)
                    {
                        licenseError = true;
                    }
                }
                else
                {
                    licenseError = true;
                }
            }
            else
            {
                licenseError = true;
            }
        }
        catch (Exception)
        {
            licenseError = true;
        }

        // Hands both totals back to the tracker, with false, when they were not sent.
        if (connectionError)
        {
            UsageTracker.Instance().TrackDecimalUsage(soldUnits, false);
            UsageTracker.Instance().TrackLongUsage(soldDocs, false);
        }
        // Deactivation needs both conditions: more than 24 hours since the first counted failure
        // and more than 10 counted failures. Example: 11 failures within 20 hours keep the object,
        // but the next failure after hour 24 replaces it.
        if (licenseError)
        {
            lock (UsageTracker.Instance().slotLock)
            {
                if (UsageTracker.Instance().lastSentTicks[0] == -1)
                {
                    UsageTracker.Instance().lastSentTicks[0] = DateTime.Now.Ticks;
                }
                UsageTracker.Instance().countSlots[0] += 1;
                if (DateTime.Now.Ticks - UsageTracker.Instance().lastSentTicks[0] > 864000000000L && UsageTracker.Instance().countSlots[0] > 10)
                {
                    instance = new BalanceSync();
                }
            }
        }
        else
        {
            // Any report without a counted failure restarts both counters.
            lock (UsageTracker.Instance().slotLock)
            {
                UsageTracker.Instance().lastSentTicks[0] = -1;
                UsageTracker.Instance().countSlots[0] = 0;
            }
        }
        // Set only when the try block finished, so the 500 window restarts after any completed
        // exchange.
        if (licensevalid)
        {
            lock (UsageTracker.Instance().nextLock)
            {
                UsageTracker.Instance().nextCheckTicks[0] = -1;
            }
        }
    }
}
