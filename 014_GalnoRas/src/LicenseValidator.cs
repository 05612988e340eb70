/*
 * Forwards each operation to a handler table obtained from ResourceLoader, passing the resource
 * stream, a string key and an argument array that usually starts with this instance. The returned
 * object is cast to bool, decimal, GuardState or string, so a return of another type throws
 * InvalidCastException. The static constructor makes one such call when the type is initialized.
 * The instance constructor fills the state field through LoadState and then calls Initialize.
 */
using System.IO;

internal sealed class LicenseValidator
{
    internal static LicenseValidator instance;
    private string firstValue;
    private string secondValue;
    private int state;
    private RuntimeEnvironment environment;
    private string thirdValue;
    private string fourthValue;
    private const string SiteSubdomain = "GalnoRas";

    public LicenseValidator()
    {
        // State is loaded before Initialize runs, so the handler called by Initialize receives an
        // instance whose state field is already set.
        LoadState(ref state);
        Initialize();
    }

    static LicenseValidator()
    {
        // Runs one handler call with no arguments when the type is first initialized, before any
        // instance exists.
        ResourceLoader.AcquireLoader().Execute(ResourceLoader.GetResourceStream(), "jfu+t['d>D", null);
    }

    /// <summary>
    /// Returns the static field as it stands and creates no instance.
    /// </summary>
    public static LicenseValidator GetInstance()
    {
        return instance;
    }

    internal bool Validate(string first, string second)
    {
        // The handler gets this instance and both strings, and the result is unboxed as bool, so a
        // null or non-bool return throws.
        object[] arguments = new object[] { this, first, second };
        return (bool)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    private bool Validate(ItemList items)
    {
        object[] arguments = new object[] { this, items };
        return (bool)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    internal static GuardState CreateGuardState()
    {
        return (GuardState)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), ";6dF5['d?P", null);
    }

    internal static void Reset()
    {
        ResourceLoader.AcquireLoader().Execute(ResourceLoader.GetResourceStream(), "1U46l['d>D", null);
    }

    internal decimal ComputeValue()
    {
        object[] arguments = new object[] { this };
        return (decimal)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    internal decimal ComputeTotal()
    {
        object[] arguments = new object[] { this };
        return (decimal)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    internal void Refresh()
    {
        object[] arguments = new object[] { this };
        ResourceLoader.AcquireLoader().Execute(ResourceLoader.GetResourceStream(), "", arguments);
    }

    internal string GetStatus()
    {
        object[] arguments = new object[] { this };
        return (string)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    /// <summary>
    /// The int is boxed into the array, so the handler can report a value only by replacing
    /// arguments[0]. The finally block copies that slot back even when Execute throws, and a
    /// non-int value there throws InvalidCastException.
    /// </summary>
    private static void LoadState(ref int value)
    {
        object[] arguments = new object[] { value };
        HandlerTable table = ResourceLoader.AcquireLoader();
        Stream stream = ResourceLoader.GetResourceStream();
        try
        {
            table.Execute(stream, "_m-MR['d>`", arguments);
        }
        finally
        {
            value = (int)arguments[0];
        }
    }

    private void Initialize()
    {
        object[] arguments = new object[] { this };
        ResourceLoader.AcquireLoader().Execute(ResourceLoader.GetResourceStream(), "", arguments);
    }
}
