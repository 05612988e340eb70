using System.Collections.Generic;
using System.IO;

/// <summary>
/// Every member hands its arguments to the script runner in an object array and casts whatever the
/// runner returns.
/// </summary>
internal sealed class SessionHost
{
    internal static SessionHost Instance;
    private SessionState state;
    private string primaryText;
    private string secondaryText;
    private int firstCount;
    private int secondCount;
    private readonly List<string> entries;

    public SessionHost()
    {
        // Must run before Initialize, which receives this instance after the fields are filled.
        LoadFields(ref state, ref firstCount, ref secondCount, ref entries);
        Initialize();
    }

    static SessionHost()
    {
        // The static constructor runs once, before the first instance is created or a static
        // member is used.
        ScriptHost.GetRunner().Run(ScriptHost.GetStream(), "/D&A!e^W2I", null);
    }

    public static SessionHost GetInstance()
    {
        return Instance;
    }

    private static void Attach(SessionHost host)
    {
        object[] args = { host };
        ScriptHost.GetRunner().Run(ScriptHost.GetStream(), "D:d7be^W2J", args);
    }

    internal bool Matches(string first, string second)
    {
        object[] args = { this, first, second };
        // Unboxing to bool throws if the runner returns null or a non-bool value.
        return (bool)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), ":tO1Ee^W2W", args);
    }

    internal static SessionHandle GetSession()
    {
        return (SessionHandle)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "`7NJde^W2?", null);
    }

    internal static bool IsReady()
    {
        return (bool)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "cI^One^W2@", null);
    }

    internal static SessionHandle GetSession(SessionOptions options)
    {
        object[] args = { options };
        return (SessionHandle)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), ">M%?Pe^W2@", args);
    }

    internal static SessionHandle GetDefaultSession()
    {
        return (SessionHandle)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "8_;G>e^W2?", null);
    }

    internal static void Flush()
    {
        ScriptHost.GetRunner().Run(ScriptHost.GetStream(), "qUa3Ee^W2J", null);
    }

    internal decimal GetTotal()
    {
        object[] args = { this };
        return (decimal)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "1tU4)e^W2=", args);
    }

    internal decimal GetBalance()
    {
        object[] args = { this };
        return (decimal)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "n^l7<e^W2;", args);
    }

    internal void Refresh()
    {
        object[] args = { this };
        ScriptHost.GetRunner().Run(ScriptHost.GetStream(), ");!?ce^W3O", args);
    }

    private static bool IsValid(SessionItem item)
    {
        object[] args = { item };
        return (bool)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "LY(#'e^W2<", args);
    }

    internal string GetLabel()
    {
        object[] args = { this };
        return (string)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "UY!uCe^W29", args);
    }

    internal SessionDescriptor GetDescriptor()
    {
        object[] args = { this };
        return (SessionDescriptor)ScriptHost.GetRunner().Invoke(ScriptHost.GetStream(), "o%2@=e^W2G", args);
    }

    internal static void ResetState()
    {
        ScriptHost.GetRunner().Run(ScriptHost.GetStream(), ":tO1Ee^W2J", null);
    }

    /// <summary>
    /// Only the constructor can call this, because entries is readonly and may only be passed by
    /// ref there.
    /// </summary>
    private static void LoadFields(ref SessionState state, ref int firstCount, ref int secondCount, ref List<string> entries)
    {
        object[] args = { state, firstCount, secondCount, entries };
        ScriptRunner runner = ScriptHost.GetRunner();
        Stream stream = ScriptHost.GetStream();
        try
        {
            runner.Run(stream, "R+Kg8e^W3H", args);
        }
        finally
        {
            state = (SessionState)args[0];
            // Unboxing needs an int in each count slot, or the cast throws.
            firstCount = (int)args[1];
            secondCount = (int)args[2];
            entries = (List<string>)args[3];
        }
    }

    private void Initialize()
    {
        object[] args = { this };
        ScriptHost.GetRunner().Run(ScriptHost.GetStream(), "mFTh8e^W3G", args);
    }
}
