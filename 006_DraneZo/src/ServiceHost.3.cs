/// <summary>
/// Every member follows one pattern: fetch a BinaryCodec from Runtime2, get a stream from
/// Runtime2.bpzx(), and call the codec with a fixed key string and an object array of arguments.
/// hequ is used where no result is needed, and heuv where the result is cast to the method's return
/// type. The static constructor makes one such call before the type is first used. Each instance
/// constructor loads fields through LoadState and then calls Setup. GetInstance returns the static
/// field, which no code in this class assigns directly.
/// </summary>
internal sealed class ServiceHost
{
    /// <summary>
    /// Returned as is by GetInstance, so callers get null while it is unset.
    /// </summary>
    internal static ServiceHost instance;
    private vxy context;
    private string label;
    private string category;
    private string source;
    private bool active;
    private int firstValue;
    private int secondValue;
    public ServiceHost()
    {
        // LoadState runs first, so context, source, firstValue and secondValue already hold the
        // loaded values when Setup receives this. label, category and active are not loaded here.
        LoadState(ref context, ref source, ref firstValue, ref secondValue);
        Setup();
    }
    static ServiceHost()
    {
        // Runs once per type, before the first instance or static member is used. If this call
        // throws, the runtime reports a TypeInitializationException and the type cannot be used
        // afterwards.
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        System.IO.Stream stream = Runtime2.bpzx();
        string key = "5M\"<3e^W4D";
        codec.hequ(stream, key, null);
    }
    public static ServiceHost GetInstance()
    {
        return instance;
    }
    static void Register(ServiceHost host)
    {
        // The host is the only argument, and the call returns nothing to the caller.
        object[] args = new object[1];
        args[0] = host;
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        System.IO.Stream stream = Runtime2.bpzx();
        string key = "'\\:a]e^W4A";
        codec.hequ(stream, key, args);
    }
    internal bool TryMatch(string first, string second)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = first;
        args[2] = second;
        // The result is unboxed to bool, so a null result throws NullReferenceException and any
        // other boxed type throws InvalidCastException.
        return (bool) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "n(,t9e^W4?", args);
    }
    internal void Refresh()
    {
        object[] args = new object[1];
        args[0] = this;
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        System.IO.Stream stream = Runtime2.bpzx();
        string key = "_Ud2ae^W3j";
        codec.hequ(stream, key, args);
    }
    internal static ryl LoadDefault()
    {
        return (ryl) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "!nPiKe^W4G", null);
    }
    internal static ryl LoadAlternate()
    {
        return (ryl) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "LXsr&e^W4H", null);
    }
    internal static void Initialize()
    {
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        System.IO.Stream stream = Runtime2.bpzx();
        string key = "O4Me.e^W4A";
        codec.hequ(stream, key, null);
    }
    internal decimal ReadAmount()
    {
        object[] args = new object[1];
        args[0] = this;
        // Unboxing to decimal needs a boxed decimal exactly. A boxed int or double from heuv would
        // throw InvalidCastException.
        return (decimal) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "'\\:a]e^W45", args);
    }
    internal decimal ReadRate()
    {
        object[] args = new object[1];
        args[0] = this;
        return (decimal) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ".Futre^W46", args);
    }
    internal void Reset()
    {
        object[] args = new object[1];
        args[0] = this;
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        System.IO.Stream stream = Runtime2.bpzx();
        string key = "ldjP5e^W3r";
        codec.hequ(stream, key, args);
    }
    /// <summary>
    /// Static and private, and it passes the hqo item rather than this as the only argument.
    /// </summary>
    static bool Check(hqo item)
    {
        object[] args = new object[1];
        args[0] = item;
        return (bool) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "s45ZIe^W44", args);
    }
    internal string GetLabel()
    {
        object[] args = new object[1];
        args[0] = this;
        return (string) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "X4GbJe^W44", args);
    }
    internal ewc GetOwner()
    {
        object[] args = new object[1];
        args[0] = this;
        return (ewc) Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "]%5?Ye^W41", args);
    }
    /// <summary>
    /// The values are copied into the array so the call can replace them. The finally block copies
    /// them back even when hequ throws, so the caller's variables hold whatever the array held at
    /// that point.
    /// </summary>
    static void LoadState(ref vxy context, ref string source, ref int firstValue, ref int secondValue)
    {
        object[] args = new object[4];
        args[0] = context;
        args[1] = source;
        args[2] = firstValue;
        args[3] = secondValue;
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        System.IO.Stream stream = Runtime2.bpzx();
        try
        {
            codec.hequ(stream, "bgt7ke^W4+", args);
        }
        finally
        {
            // The casts follow array slots 0 to 3, so changing the order on one side means
            // changing it on the other.
            context = (vxy) args[0];
            source = (string) args[1];
            firstValue = (int) args[2];
            secondValue = (int) args[3];
        }
    }
    void Setup()
    {
        object[] args = new object[1];
        args[0] = this;
        // Unlike most members, this calls hequ directly on the returned codec without keeping it
        // in a local.
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "*S/]fe^W4)", args);
    }
};
