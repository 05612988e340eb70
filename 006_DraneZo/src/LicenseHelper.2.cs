/*
 * Every member forwards to the EmbeddedResourceLoader singleton. Each call passes the shared
 * resource stream, a fixed string token and an argument array. acoj is used where nothing is
 * returned, and acrm where a value is cast to the declared return type. Instance members pass this
 * as the first argument. The static constructor makes one such call before any member runs. The
 * instance constructor fills the private fields and then calls Attach.
 */
using System.Collections.Generic;

internal sealed class LicenseHelper
{
    // Fields
    internal static LicenseHelper Instance;
    private wjh state;
    private string name;
    private string key;
    private int count;
    private int limit;
    private readonly System.Collections.Generic.List<string> entries;

    public LicenseHelper()
    {
        // The readonly entries field can be passed by ref here only because this is the
        // constructor.
        LoadFields(ref state, ref count, ref limit, ref entries);
        Attach();
    }

    static LicenseHelper()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "#cFGlV51!n", null);
    }

    // Methods
    public static LicenseHelper GetInstance()
    {
        // Returns the static Instance field as it is. It stays null until something assigns it.
        return Instance;
    }

    private static void Register(LicenseHelper helper)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "aeto.V51!o", new object[] { helper });
    }

    internal bool Verify(string name, string key)
    {
        // The result is unboxed straight to bool, so a null or non-bool return throws
        // InvalidCastException or NullReferenceException.
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "O/JbIV51!l", new object[] { this, name, key });
    }

    internal static wei LoadProfile()
    {
        return (wei)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "A#H)rV51\"\"", null);
    }

    internal static bool IsActive()
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "D5X/'V51!t", null);
    }

    internal static wei LoadProfile(DocumentLoadMode mode)
    {
        return (wei)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "QD^LPV51!u", new object[] { mode });
    }

    internal static wei CreateInfo()
    {
        return (wei)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "jJScIV51!t", null);
    }

    internal static void ClearState()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "G,M+0V51!n", null);
    }

    internal decimal GetAmount()
    {
        return (decimal)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "1T.\"BV51!r", new object[] { this });
    }

    internal decimal GetBalance()
    {
        return (decimal)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Co=&&V51!s", new object[] { this });
    }

    internal void Refresh()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "eYf1:V51\"D", new object[] { this });
    }

    private static bool Validate(aatp value)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "U8Oc\\V51!q", new object[] { value });
    }

    internal string GetLabel()
    {
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "OJekJV51\")", new object[] { this });
    }

    internal tbx GetSettings()
    {
        return (tbx)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "9;ePZV51\"*", new object[] { this });
    }

    internal static void Flush()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "N2NGFV51!o", null);
    }

    private static void LoadFields(ref wjh state, ref int count, ref int limit, ref System.Collections.Generic.List<string> entries)
    {
        // The four values travel in an array, because invoked code can change array elements but
        // not the caller's variables.
        object[] args = new object[] { state, count, limit, entries };
        try
        {
            EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "<2ZLcV51\"@", args);
        }
        finally
        {
            state = (wjh)args[0];
            count = (int)args[1];
            limit = (int)args[2];
            entries = (System.Collections.Generic.List<string>)args[3];
        }
    }

    private void Attach()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "8Z/>XV51\";", new object[] { this });
    }
}
