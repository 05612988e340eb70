/*
 * A lazily created, process-wide copy of the current culture whose currency decimal separator is
 * forced to a period. The copy is taken on the first GetInstance call, so later changes to the
 * current culture are not reflected.
 */
using System.Globalization;
sealed class CurrencyCulture
{
    static CurrencyCulture instance;
    readonly CultureInfo culture;
    protected CurrencyCulture()
    {
        // The clone is writable and keeps the thread's own culture unchanged by the separator
        // edit.
        this.culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
        this.culture.NumberFormat.CurrencyDecimalSeparator = ".";
    }
    public CultureInfo GetCulture()
    {
        return (this.culture);
    }
    public static CurrencyCulture GetInstance()
    {
        if (CurrencyCulture.instance == null)
        {
            CurrencyCulture.instance = new CurrencyCulture();
        }

        return (CurrencyCulture.instance);
    }
}
