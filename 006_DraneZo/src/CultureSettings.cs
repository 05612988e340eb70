/*
 * Takes a snapshot at construction of the current culture, UI culture and number and date formats,
 * plus a region built from a fixed name and an empty StringInfo; later thread culture changes do
 * not update these fields.
 */
using System.Globalization;

internal sealed class CultureSettings
{
    private CultureInfo currentCulture;

    private CultureInfo currentUICulture;

    private NumberFormatInfo currentNumberInfo;

    private DateTimeFormatInfo currentDateTimeInfo;

    private RegionInfo currentRegionInfo;

    private StringInfo currentStringInfo;

    public CultureSettings()
    {
        currentCulture = CultureInfo.CurrentCulture;
        currentUICulture = CultureInfo.CurrentUICulture;
        currentNumberInfo = NumberFormatInfo.CurrentInfo;
        // This is the date format of the current thread's culture.
        currentDateTimeInfo = DateTimeFormatInfo.CurrentInfo;
        // RegionInfo throws ArgumentException for a name it does not recognize.
        currentRegionInfo = new RegionInfo(StringDecoder2.GetString(1579632239));
        currentStringInfo = new StringInfo();
    }
}
