/// <summary>
/// Static accessors that read price and balance from the LicenseManager instance as lower and upper
/// bounds.
/// </summary>
[PortingNoteAttribute5]
internal sealed class Reporter
{
    public static decimal GetLowerBound()
    {
        return LicenseManager.GetInstance().GetPrice();
    }

    public static decimal GetUpperBound()
    {
        return LicenseManager.GetInstance().GetBalance();
    }
}
