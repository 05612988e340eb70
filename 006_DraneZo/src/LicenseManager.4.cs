/// <summary>
/// Holds a shared license state object and queries an account balance through ApiSession.
/// GetInstance hands out the static Instance, and ResetInstance replaces it with a new object. The
/// static GetStatus overloads and IsSupportedVersion read only bufferSize on Instance. CheckFlag,
/// ReadBalance, Notify and GetLabel forward to a handle from EmbeddedResources, passing the
/// resource stream, a key string and an argument array whose first element is this object.
/// </summary>
internal sealed class LicenseManager {
    /// <summary>
    /// Both the constructor and ResetBufferSize set this to 4096, a value for which GetStatus
    /// returns Unlicensed and IsSupportedVersion returns false.
    /// </summary>
    private int bufferSize = 4096;
    private string accountId;
    private string accountKey;
    private ServerKind serverKind;
    private string primaryEndpoint;
    private string secondaryEndpoint;
    public LicenseManager() {
        // PlatformInfo.gwpt picks which server kind and endpoint pair the object uses; exactly one
        // pair is set.
        if (PlatformInfo.gwpt()) {
            serverKind = ServerKind.cpeg;
            primaryEndpoint = StringTable.bbaj(1814553711);
            secondaryEndpoint = StringTable.bbaj(1814553666);
            return;
        }
        serverKind = ServerKind.cpeh;
        primaryEndpoint = StringTable.bbaj(1814854124);
        secondaryEndpoint = StringTable.bbaj(1814854083);
    }
    /// <summary>
    /// ResetInstance replaces this object, so references obtained earlier from GetInstance keep
    /// pointing at the old one.
    /// </summary>
    internal static LicenseManager Instance = new LicenseManager();
    public static LicenseManager GetInstance() {
        return Instance;
    }
    internal bool CheckFlag(string first, string second) {
        object[] args = new object[3];
        args[0] = this;
        args[1] = first;
        args[2] = second;
        return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "dH0EJjlGT(", args);
    }
    /// <summary>
    /// Lowercases the text of the first entry's ckrw and returns true if it contains any of three
    /// table strings. It returns false for a null or empty list or null text.
    /// </summary>
    private bool HasKnownPlan(EntryList entries) {
        bool found = false;
        if (entries != null) {
            if (entries.Count > 0) {
                string plan = entries[0].ckrw();
                if (plan != null) {
                    plan = plan.ToLower();
                    if (plan.IndexOf(StringTable.bbaj(1814854054)) != -1 || (plan.IndexOf(StringTable.bbaj(1814854059)) != -1 || plan.IndexOf(StringTable.bbaj(1814854074)) != -1)) {
                        found = true;
                    }
                }
            }
        }
        return found;
    }
    internal static StatusCode GetStatus() {
        // Licensed only when bufferSize is exactly 256.
        if (Instance != null && Instance.bufferSize == 256) {
            return StatusCode.Licensed;
        }
        return StatusCode.Unlicensed;
    }
    internal static bool IsSupportedVersion() {
        // True only for values 257 through 271 inclusive.
        return Instance.bufferSize > 256 && Instance.bufferSize < 272;
    }
    internal static StatusCode GetStatus(ResourceEntry entry) {
        if (GetStatus() == StatusCode.Licensed) {
            return StatusCode.Licensed;
        }
        // Otherwise the entry's numeric value is added to 256 and compared with bufferSize. For
        // example, an entry whose value is 3 needs bufferSize 259.
        if (Instance.bufferSize == 256 + (int)entry) {
            return StatusCode.Licensed;
        }
        return StatusCode.Unlicensed;
    }
    internal static void ResetInstance() {
        Instance = new LicenseManager();
    }
    internal decimal ReadBalance() {
        object[] args = new object[1];
        args[0] = this;
        return (decimal)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), ":$(EpjlGT/", args);
    }
    /// <summary>
    /// Needs accountId and accountKey to be set, otherwise it throws before any request. It returns
    /// the value of the first record whose bunz matches a table string. If no record matches, it
    /// returns 0.
    /// </summary>
    internal decimal QueryBalance() {
        if (accountId == null || accountKey == null) {
            throw new System.InvalidOperationException(StringTable.bbaj(1814854042));
        }
        decimal balance = default(decimal);
        try {
            ApiSession session = new ApiSession(serverKind, primaryEndpoint, secondaryEndpoint);
            EntryList entries = session.bxxe().fqgt(StringTable.bbaj(1815056234), null, default(int?), default(int?), accountId, accountKey);
            // A missing or empty result list is treated as an error instead of returning 0.
            if (entries == null || entries.Count <= 0) {
                throw new System.InvalidOperationException(StringTable.bbaj(1814853721));
            }
            ResultItem first = entries[0];
            // Only the first entry's ckru is used to fetch records.
            RecordList records = session.bxxe().fqgw(first.ckru());
            if (records != null && records.Count > 0) {
                foreach (Record record in records) {
                    if (record.bunz().Equals(StringTable.bbaj(1814853689))) {
                        balance = record.bunv();
                        break;
                    }
                }
            }
        } catch (System.Exception ex) {
            throw ex;
        }
        return balance;
    }
    internal void Notify() {
        object[] args = new object[1];
        args[0] = this;
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "GNIlEjlGTL", args);
    }
    internal string GetLabel() {
        object[] args = new object[1];
        args[0] = this;
        return (string)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "^?+D7jlGSO", args);
    }
    internal static void ResetBufferSize() {
        Instance.bufferSize = 4096;
    }
}
