/// <summary>
/// Every member forwards to ResourceLoader3 with a fixed key string and an object array. The key
/// selects the operation, so it must stay exactly as written. Instance members pass this as the
/// first array element.
/// </summary>
internal sealed class ServiceGateway {
    internal static ServiceGateway Instance;

    private SessionState2 session;

    private string caption;

    private string summary;

    private string identifier;

    private bool isReady;

    private int primaryIndex;

    private int secondaryIndex;

    public ServiceGateway() {
        // State is loaded into the fields before Initialize receives this, so Initialize sees them
        // filled.
        LoadState(ref session, ref identifier, ref primaryIndex, ref secondaryIndex);
        Initialize();
    }

    /// <summary>
    /// Runs once before the first access to the type, ahead of any instance being built.
    /// </summary>
    static ServiceGateway() {
        ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "9o+afMMm91", null);
    }

    public static ServiceGateway GetInstance() {
        // Returns Instance, which stays null until something assigns it.
        return Instance;
    }

    private static void Attach(ServiceGateway arg1) {
        object[] array3 = new object[1] {
            arg1
        };
        ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "'Sq^-MMm94", array3);
    }

    internal bool Authenticate(string dst, string src) {
        object[] array2 = new object[3] {
            this,
            dst,
            src
        };
        // The result comes back boxed, and the cast throws if the component returns another type,
        // or null where a value type is expected.
        return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "RYZo^MMm9&", array2);
    }

    internal void Disconnect() {
        object[] array2 = new object[1] {
            this
        };
        ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "NJNOQMMm8u", array2);
    }

    internal static ConfigObject FetchDefaults() {
        return (ConfigObject)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "JV]8EMMm9>", null);
    }

    internal SnapshotData FetchSnapshot() {
        object[] array2 = new object[1] {
            this
        };
        return (SnapshotData)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "\\;6*'MMm9=", array2);
    }

    internal static ConfigObject FetchCatalog() {
        return (ConfigObject)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "*/KQ5MMm9>", null);
    }

    internal static void Shutdown() {
        ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "]nhW,MMm94", null);
    }

    internal decimal ReadLimit() {
        object[] array2 = new object[1] {
            this
        };
        return (decimal)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "d\"mX?MMm9@", array2);
    }

    internal decimal ReadThreshold() {
        object[] array2 = new object[1] {
            this
        };
        return (decimal)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "+,Gl8MMm9?", array2);
    }

    internal void Refresh() {
        object[] array2 = new object[1] {
            this
        };
        ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "XGDgpMMm8m", array2);
    }

    private static bool Accepts(CandidateItem arg1) {
        object[] array3 = new object[1] {
            arg1
        };
        return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "8Vi=bMMm9B", array3);
    }

    internal string GetDisplayName() {
        object[] array2 = new object[1] {
            this
        };
        return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "SVW5aMMm9A", array2);
    }

    internal RecordInfo GetRecord() {
        object[] array2 = new object[1] {
            this
        };
        return (RecordInfo)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "MMR4NMMm9D", array2);
    }

    private static void LoadState(ref SessionState2 state, ref string name, ref int first, ref int second) {
        object[] array2 = new object[4] {
            state,
            name,
            first,
            second
        };
        try {
            // The component writes its results back into the array slots.
            ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "R#$]\\MMm;_", array2);
        }
        finally {
            // Copied back in finally, so the ref arguments take the array contents even when the
            // call throws.
            state = (SessionState2)array2[0];
            name = (string)array2[1];
            first = (int)array2[2];
            second = (int)array2[3];
        }
    }

    private void Initialize() {
        object[] array2 = new object[1] {
            this
        };
        ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "98JOdMMm;a", array2);
    }
}
