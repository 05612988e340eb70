/// <summary>
/// Abstract source of product metadata that subclasses fill in; one instance is registered through
/// SetCurrent and handed back by GetCurrent, and both name helpers build on the abstract getters.
/// </summary>
internal abstract class AppInfoBase
{
    /// <summary>
    /// Stays null until SetCurrent is called.
    /// </summary>
    private static AppInfoBase current;

    public abstract string GetDisplayName();


    public abstract string GetProductVersion();


    public abstract string GetProductName();


    public abstract string GetDescription();


    public static void SetCurrent(AppInfoBase value)
    {
        AppInfoBase.current = value;
    }

    public static AppInfoBase GetCurrent()
    {
        return AppInfoBase.current;
    }

    public string GetFullProductName()
    {
        return string.Format(StringTable.GetTagName(-510275349), this.GetProductName(), this.GetProductVersion());
    }

    public string GetCopyrightNotice()
    {
        // The year comes from the local clock on every call, so the notice changes when the
        // calendar year does.
        return string.Format(StringTable.GetTagName(-510275335), this.GetProductName(), System.DateTime.Now.Year);
    }
}
