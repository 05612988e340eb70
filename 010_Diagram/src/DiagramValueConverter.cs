/*
 * Static helpers that turn diagram values to text and back, and that rescale numbers between
 * units. The parse and format pairs cover dates, packed four-part version numbers, Base64 blobs,
 * HTML colours, GUIDs and several enumerations, and each Format method is meant to produce text
 * its Parse partner accepts. A few pairs do not round-trip exactly, such as compression type,
 * window type and empty Base64. The numeric helpers multiply or divide by a fixed factor and most
 * round the result to a given number of decimal places. Bad input is handled in three ways: some
 * methods return a fallback, some pass the value to DiagramErrors.ThrowDiagramError, and some let
 * the library exception escape. No state is shared between calls.
 */
using System;
using System.Globalization;
using Aspose.Diagram;

/// <summary>
/// Utilities
/// </summary>
internal abstract class DiagramValueConverter
{
    /// <summary>
    /// Every member of the class is static, so this constructor only matters to derived types; the
    /// class is abstract and cannot be created directly.
    /// </summary>
    public DiagramValueConverter()
    {
    }

    /// <summary> 
    /// Obtains a formatted Date from a string 
    /// </summary> 
    /// <param name="value">A Date in string format</param> 
    /// <param name="defaultValue">The default value to use if the string
    /// is empty</param>
    /// <returns>A formatted date</returns> 
    [ConditionalWrite(true)]
    public static DateTime ParseDateOrFallback(string value, DateTime defaultValue)
    {
        // Null and "" both return the fallback, but a blank string such as " " does not and goes
        // on to DateTime.Parse. That call uses the current culture, so the same text can read
        // differently on other machines and throws FormatException if it cannot be parsed.
        if (IsEmptyString(value))
            return defaultValue;
        else return DateTime.Parse(value);
    }

    /// <summary> 
    /// Obtains a formatted Date from a string 
    /// </summary> 
    /// <param name="value">A Date in string format</param> 
    /// <returns>A formatted date</returns> 
    public static DateTime ParseUtcDate(string value)
    {
        // Every failure inside the try returns DateTime.MinValue. That includes an empty string,
        // where value.Length - 1 is -1 and the index throws, and a null value, which throws on the
        // same index.
        try
        {
            // A trailing 'Z' is removed before parsing, so "2000-01-02T03:04:05Z" is read as the
            // bare local-looking text "2000-01-02T03:04:05".
            if (value[value.Length - 1] == 'Z')
                value = value.Substring(0, value.Length - 1);
                // Invariant culture makes the parse independent of the machine's settings.
                // AdjustToUniversal converts only when the text still carries an explicit offset;
                // text whose 'Z' was stripped keeps its digits as written.
                DateTime dateTime = DateTime.Parse(value, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal);
                // SpecifyKind does not move the clock value. It only tags the result as UTC, so
                // later ToUniversalTime calls, such as the one in FormatUtcDate, leave it
                // unchanged.
                DateTime result = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
                return result;
        }
        catch(Exception)
        {
            // MinValue is the sentinel for "no usable date", so callers cannot tell bad text apart
            // from a real minimum date.
            return DateTime.MinValue;
        }
    }

    /// <summary> 
    /// Obtains a formatted string from a Date 
    /// </summary> 
    /// <param name="value">Date to format</param> 
    /// <returns>A Date in string format</returns> 
    internal static string FormatUtcDate(DateTime value)
    {
        // ToUniversalTime treats a value of Unspecified or Local kind as local time and shifts it
        // by the machine's offset; a Utc-kind value, such as one from ParseUtcDate, passes through
        // unchanged. The output has no 'Z' and no fractions of a second, so a round trip through
        // ParseUtcDate keeps whole seconds only.
        return value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", 
            CultureInfo.InvariantCulture);
    }

    /// <summary> 
    /// Obtains a formatted string from a Date (locally)
    /// </summary> 
    /// <param name="value">Date to format</param> 
    /// <returns>A Date in string format</returns> 
    public static string FormatLocalDate(DateTime value)
    {
        // No culture is passed, so the current culture applies. In a .NET custom format the ':' is
        // the culture's time separator, so this text can differ between machines, unlike the
        // invariant output of FormatUtcDate.
        return value.ToString("yyyy-MM-ddTHH:mm:ss");
    }

    /// <summary>
    /// Only null and "" count as empty; whitespace-only strings are treated as content.
    /// </summary>
    public static bool IsEmptyString(string value)
    {
        if (value == string.Empty || value == null)
            return true;
        else return false;
    }

    public static string FormatPackedId(long value)
    {
        long revision = value & 0xFFFF;
        long build = (value >> 16) & 0x1F;
        long minor = (value >> 21) & 0x1F;
        // Bits above bit 30 are masked away here and never appear in the text.
        long major = (value >> 26) & 0x1F;
    
        return major + "." + minor + "." + build + "." + revision;
    }

    public static long ParsePackedId(string value)
    {
        // The result stays 0 unless all four parts parse. Fewer than four parts, a non-numeric
        // part or a null string throws inside the try, and the empty catch returns 0.
        long val = 0;
        try
        {
            string[] nums = value.Split('.');
            long forth = Int64.Parse(nums[3]);
            long third = (Int64.Parse(nums[2]) << 16);
            long second = (Int64.Parse(nums[1]) << 21);
            long first = (Int64.Parse(nums[0]) << 26);
            // Bits from a part wider than its field spill into its neighbours, so "0.0.0.65536"
            // reads back galmeno 1.
            val = forth | third | second | first;
        }
        catch (Exception) { }
        return val;
    }

    /// <summary>
    /// A null input returns null. Text that is not valid Base64 throws FormatException from
    /// Convert.FromBase64String, which is not caught here.
    /// </summary>
    public static byte[] DecodeBase64(string value)
    {
        byte[] b = null;
        if (value != null)
            b = System.Convert.FromBase64String(value);
        return b;
    }

    /// <summary>
    /// A null array becomes "", and DecodeBase64("") then returns an empty array rather than null,
    /// so null does not survive a round trip.
    /// </summary>
    public static string EncodeBase64(byte [] value)
    {
        string s = string.Empty;
        if (value != null)
            s = Convert.ToBase64String(value);
        return s;
    }

    /// <summary>
    /// ColorTranslator.FromHtml accepts "#RRGGBB" text and known colour names. Unrecognised text
    /// makes it throw, and that exception is not caught here.
    /// </summary>
    public static System.Drawing.Color ParseHtmlColor(string value)
    {
        return System.Drawing.ColorTranslator.FromHtml(value);
    }

    /// <summary>
    /// Only red, green and blue are written, as two uppercase hex digits each, and alpha is
    /// dropped. For example, R=255, G=128, B=0 gives "#FF8000".
    /// </summary>
    public static string FormatHtmlColor(System.Drawing.Color value)
    {
        string str = "#" +
            value.R.ToString("X2") +
            value.G.ToString("X2") +
            value.B.ToString("X2");
        return str;
    }

    /// <summary>
    /// The "B" format puts the GUID in braces with hyphens, and ToUpper makes the hex digits
    /// uppercase, giving text like "{0F8FAD5B-D9CB-469F-A165-70867728950E}".
    /// </summary>
    public static string FormatGuid(Guid value)
    {
        return value.ToString("B").ToUpper();
    }

    /// <summary>
    /// π radians gives 180 degrees. Floating-point rounding means the results are rarely exact,
    /// which is why rounded variants exist.
    /// </summary>
    public static double RadiansToDegrees(double radians)
    {
        return radians * 180 / Math.PI;
    }

    /// <summary>
    /// Multiplies by π/180, so 90 degrees gives about 1.5708 radians.
    /// </summary>
    public static double DegreesToRadians(double degrees)
    {
        return degrees * Math.PI / 180;
    }

    /// <summary>
    /// System.Math.Round uses banker's rounding by default, so a value exactly halfway is rounded
    /// to the even digit. It throws ArgumentOutOfRangeException when round is outside 0 to 15, and
    /// the same limit holds for every rounding helper below.
    /// </summary>
    public static double RadiansToDegreesRounded(double radians, int round)
    {
        return System.Math.Round(RadiansToDegrees(radians), round);
    }

    /// <summary>
    /// Rounding is applied after converting, so DegreesToRadiansRounded(180, 4) gives 3.1416.
    /// </summary>
    public static double DegreesToRadiansRounded(double degrees , int round)
    {
        return System.Math.Round(DegreesToRadians(degrees) , round);
    }

    /// <summary>
    /// There are sixty minutes of arc per degree, so 1.5 degrees gives 90.
    /// </summary>
    public static double DegreesToMinutes(double degrees)
    {
        return degrees * 60.0;
    }

    /// <summary>
    /// Divides by sixty, so 90 minutes gives 1.5 degrees.
    /// </summary>
    public static double MinutesToDegrees(double minutes)
    {
        return minutes / 60.0;
    }

    /// <summary>
    /// The result is rounded after scaling, so 0.01234 degrees with round 2 gives 0.74 (0.7404
    /// before rounding).
    /// </summary>
    public static double DegreesToMinutesRounded(double degrees , int round)
    {
        return System.Math.Round(DegreesToMinutes(degrees) , round);
    }

    public static double MinutesToDegreesRounded(double minutes, int round)
    {
        return System.Math.Round(MinutesToDegrees(minutes), round);
    }

    /// <summary>
    /// Hours and minutes use the same factor of sixty as degrees and minutes, so 2.5 hours gives
    /// 150.
    /// </summary>
    public static double HoursToMinutes(double hours)
    {
        return (hours * 60);
    }

    public static double MinutesToHours(double minutes)
    {
        return (minutes / 60);
    }

    /// <summary>
    /// HoursToMinutesRounded(0.0125, 1) computes 0.75 and then rounds it to 0.8.
    /// </summary>
    public static double HoursToMinutesRounded(double hours, int round)
    {
        return System.Math.Round(HoursToMinutes(hours), round);
    }

    public static double MinutesToHoursRounded(double minutes, int round)
    {
        return System.Math.Round(MinutesToHours(minutes), round);
    }

    /// <summary>
    /// 0.03937007874015748 is inches per millimetre (1/25.4), so dividing by it gives millimetres:
    /// 1 inch gives 25.4.
    /// </summary>
    public static double InchesToMillimetres(double inches, int round)
    {
        return System.Math.Round((inches / 0.03937007874015748), round);
    }

    public static double MillimetresToInches(double millimetres, int round)
    {
        return System.Math.Round((millimetres * 0.03937007874015748), round);
    }

    /// <summary>
    /// This factor is ten times the millimetre factor, so 1 inch gives 2.54 centimetres.
    /// </summary>
    public static double InchesToCentimetres(double inches, int round)
    {
        return System.Math.Round( (inches / 0.3937007874015748), round);
    }

    public static double CentimetresToInches(double centimetres, int round)
    {
        return System.Math.Round( (centimetres * 0.3937007874015748), round);
    }

    /// <summary>
    /// Dividing by 39370.07874015748 inches per kilometre means 39370.08 inches gives about 1
    /// kilometre. Small results need a large round value to stay non-zero.
    /// </summary>
    public static double InchesToKilometres(double inches, int round)
    {
        return System.Math.Round((inches / 39370.07874015748), round);
    }

    public static double KilometresToInches(double kilometres, int round)
    {
        return System.Math.Round((kilometres * 39370.07874015748), round);
    }

    /// <summary>
    /// 1 metre is 39.37007874015748 inches, so 78.74 inches gives about 2 metres.
    /// </summary>
    public static double InchesToMetres(double inches, int round)
    {
        return System.Math.Round((inches / 39.37007874015748), round);
    }

    public static double MetresToInches(double metres, int round)
    {
        return System.Math.Round((metres * 39.37007874015748), round);
    }

    /// <summary>
    /// 63360 inches make one mile, so 31680 inches gives 0.5.
    /// </summary>
    public static double InchesToMiles(double inches, int round)
    {
        return System.Math.Round((inches / 63360.0), round);
    }

    public static double MilesToInches(double miles, int round)
    {
        return System.Math.Round((miles * 63360.0), round);
    }

    /// <summary>
    /// The pair InchesToScaleFactorC and ScaleFactorCToInches divides and multiplies by the same
    /// constant, so converting one way and back returns the input up to rounding.
    /// </summary>
    public static double InchesToScaleFactorC(double inches, int round)
    {
        return System.Math.Round((inches / 72913.38582677166), round);
    }

    public static double ScaleFactorCToInches(double value, int round)
    {
        return System.Math.Round((value * 72913.38582677166), round);
    }

    /// <summary>
    /// Square inches are divided by the fixed factor in one direction only. The default rounding
    /// can easily turn small areas into 0.
    /// </summary>
    public static double SquareInchesToAcres(double squareInches, int round)
    {
        return System.Math.Round((squareInches/6.2726399999999680e6), round);
    }

    /// <summary>
    /// The pair InchesToScaleFactorA and ScaleFactorAToInches uses one shared constant in opposite
    /// directions, so the two methods are inverses up to rounding.
    /// </summary>
    public static double InchesToScaleFactorA(double inches, int round)
    {
        return System.Math.Round((inches / 0.17716535433070865), round);
    }

    public static double ScaleFactorAToInches(double value, int round)
    {
        return System.Math.Round((value * 0.17716535433070865), round);
    }

    /// <summary>
    /// Twelve inches per foot, so 2.5 feet gives 30. FeetToInchesAlternate and FeetToInchesOther
    /// compute the same value.
    /// </summary>
    public static double FeetToInches(double feet, int round)
    {
        return System.Math.Round((12 * feet), round);
    }

    /// <summary>
    /// InchesToFeetOther and InchesToFeetAlternate compute the same value as this method; 30 inches
    /// gives 2.5.
    /// </summary>
    public static double InchesToFeet(double inches, int round)
    {
        return System.Math.Round((inches / 12.0), round);
    }

    /// <summary>
    /// The pair InchesToScaleFactorB and ScaleFactorBToInches shares one constant and scales in
    /// opposite directions.
    /// </summary>
    public static double InchesToScaleFactorB(double inches, int round)
    {
        return System.Math.Round((inches / 0.014763779527559055), round);
    }

    public static double ScaleFactorBToInches(double value, int round)
    {
        return System.Math.Round((value * 0.014763779527559055), round);
    }

    /// <summary>
    /// 72 points per inch, so 0.5 inch gives 36 points.
    /// </summary>
    public static double InchesToPoints(double inches, int round)
    {
        return System.Math.Round((inches * 72.0), round);
    }

    public static double PointsToInches(double points, int round)
    {
        return System.Math.Round((points / 72.0), round);
    }

    public static double InchesToFeetOther(double inches , int round)
    {
        return System.Math.Round((inches / 12.0), round);
    }

    public static double FeetToInchesAlternate(double feet, int round)
    {
        return System.Math.Round((feet * 12.0), round);
    }

    /// <summary>
    /// Dividing by 15500031 square inches per hectare means 31000062 square inches gives 2
    /// hectares.
    /// </summary>
    public static double SquareInchesToHectares(double squareInches, int round)
    {
        return System.Math.Round((squareInches/15500031.0), round);
    }

    public static double HectaresToSquareInches(double hectares, int round)
    {
        return System.Math.Round((hectares * 15500031.0), round);
    }

    /// <summary>
    /// 6 picas per inch, so 1.25 inches gives 7.5 picas.
    /// </summary>
    public static double InchesToPicas(double inches, int round)
    {
        return System.Math.Round((inches * 6.0), round);
    }

    public static double PicasToInches(double picas, int round)
    {
        return System.Math.Round((picas / 6.0), round);
    }

    public static double FeetToInchesOther(double feet, int round)
    {
        return System.Math.Round((12 * feet), round);
    }

    public static double InchesToFeetAlternate(double inches, int round)
    {
        return System.Math.Round((inches / 12.0), round);
    }

    /// <summary>
    /// 36 inches per yard, so 90 inches gives 2.5 yards.
    /// </summary>
    public static double InchesToYards(double inches, int round)
    {
        return System.Math.Round((inches / 36.0), round);
    }

    public static double YardsToInches(double yards, int round)
    {
        return System.Math.Round((yards * 36.0), round);
    }

    /// <summary>
    /// Assumes 96 pixels per inch. The cast drops the fractional part instead of rounding, so 1.5
    /// inches gives 144 and 0.999 inch gives 95, not 96.
    /// </summary>
    public static uint InchesToPixels(double inch)
    {
        return (uint) (inch * 96);
    }

    /// <summary>
    /// 24 hours per day, so 1.5 days gives 36 hours.
    /// </summary>
    public static double DaysToHours(double day, int round)
    {
        return System.Math.Round((day * 24), round);
    }

    public static double HoursToDays(double hours, int round)
    {
        return System.Math.Round((hours / 24), round);
    }

    /// <summary>
    /// 1.5 days gives 1.5 × 24 × 60 = 2160 minutes.
    /// </summary>
    public static double DaysToMinutes(double day, int round)
    {
        return System.Math.Round((day * 24 * 60), round);
    }

    public static double MinutesToDays(double minutes, int round)
    {
        // The divisor is written with double literals, so the division is done in floating point;
        // 720 minutes gives 0.5 days.
        return System.Math.Round((minutes / (24.0 * 60.0)), round);
    }

    public static double DaysToSeconds(double day, int round)
    {
        // One day is 86400 seconds, so 0.25 day gives 21600.
        return System.Math.Round((day * 24.0 * 60.0 * 60.0), round);
    }

    public static double SecondsToDays(double seconds, int round)
    {
        return System.Math.Round((seconds / (24.0 * 60.0 * 60.0)), round);
    }

    /// <summary>
    /// Divides by seven, so 10 days with round 2 gives 1.43 weeks.
    /// </summary>
    public static double DaysToWeeks(double day, int round)
    {
        return System.Math.Round((day / 7.0), round);
    }

    public static double WeeksToDays(double week, int round)
    {
        return System.Math.Round((week * 7.0), round);
    }

    /// <summary>
    /// The invariant culture always writes '.' as the decimal separator, so 1.5 comes out as "1.5"
    /// even where the machine's culture would write "1,5".
    /// </summary>
    public static string FormatInvariantNumber(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string RoundToInvariantString(double value, int round)
    {
        // Rounding happens before formatting and uses banker's rounding, so
        // RoundToInvariantString(2.5, 0) gives "2".
        value = System.Math.Round(value, round);
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static MeasureConst ParseMeasureConst(string value)
    {
        // Undefined stays the result for "" and for any text with no matching case. Matching is
        // exact and case-sensitive, so "in" or " IN" gives Undefined, and a null string falls
        // through every case the same way.
        MeasureConst measure = MeasureConst.Undefined;
        
            switch (value)
            {
                case (""):
                    measure = MeasureConst.Undefined;
                    break;
                case ("AC"):
                    measure = MeasureConst.AC;
                    break;
                case ("C"):
                    measure = MeasureConst.C;
                    break;
                // Unit codes containing '/' map to enum members whose names use '_' instead, such
                // as "C/D" to C_D. FormatMeasureConst turns them back into the slashed form.
                case ("C/D"):
                    measure = MeasureConst.C_D;
                    break;
                case ("CM"):
                    measure = MeasureConst.CM;
                    break;
                case ("D"):
                    measure = MeasureConst.D;
                    break;
                case ("DL"):
                    measure = MeasureConst.DL;
                    break;
                case ("DP"):
                    measure = MeasureConst.DP;
                    break;
                case ("DT"):
                    measure = MeasureConst.DT;
                    break;
                case ("F/I"):
                    measure = MeasureConst.F_I;
                    break;
                case ("FT"):
                    measure = MeasureConst.FT;
                    break;
                case ("HA"):
                    measure = MeasureConst.HA;
                    break;
                case ("IN"):
                    measure = MeasureConst.IN;
                    break;
                case ("IN/F"):
                    measure = MeasureConst.IN_F;
                    break;
                case ("KM"):
                    measure = MeasureConst.KM;
                    break;
                case ("M"):
                    measure = MeasureConst.M;
                    break;
                case ("MI"):
                    measure = MeasureConst.MI;
                    break;
                case ("MI/F"):
                    measure = MeasureConst.MI_F;
                    break;
                case ("MM"):
                    measure = MeasureConst.MM;
                    break;
                case ("NM"):
                    measure = MeasureConst.NM;
                    break;
                case ("P"):
                    measure = MeasureConst.P;
                    break;
                case ("PT"):
                    measure = MeasureConst.PT;
                    break;
                case ("P/PT"):
                    measure = MeasureConst.P_PT;
                    break;
                case ("YD"):
                    measure = MeasureConst.YD;
                    break;
                case ("AD"):
                    measure = MeasureConst.AD;
                    break;
                case ("AM"):
                    measure = MeasureConst.AM;
                    break;
                case ("AS"):
                    measure = MeasureConst.AS;
                    break;
                case ("DA"):
                    measure = MeasureConst.DA;
                    break;
                case ("DEG"):
                    measure = MeasureConst.DEG;
                    break;
                case ("RAD"):
                    measure = MeasureConst.RAD;
                    break;
                case ("DE"):
                    measure = MeasureConst.DE;
                    break;
                case ("ED"):
                    measure = MeasureConst.ED;
                    break;
                case ("EH"):
                    measure = MeasureConst.EH;
                    break;
                case ("EM"):
                    measure = MeasureConst.EM;
                    break;
                case ("ES"):
                    measure = MeasureConst.ES;
                    break;
                case ("EW"):
                    measure = MeasureConst.EW;
                    break;
                case ("DATE"):
                    measure = MeasureConst.DATE;
                    break;
                case ("BOOL"):
                    measure = MeasureConst.BOOL;
                    break;
                case ("COLOR"):
                    measure = MeasureConst.COLOR;
                    break;
                case ("CY"):
                    measure = MeasureConst.CY;
                    break;
                case ("GUID"):
                    measure = MeasureConst.GUID;
                    break;
                case ("MULTIDIM"):
                    measure = MeasureConst.MULTIDIM;
                    break;
                case ("NUM"):
                    measure = MeasureConst.NUM;
                    break;
                case ("NURBS"):
                    measure = MeasureConst.NURBS;
                    break;
                case ("PER"):
                    measure = MeasureConst.PER;
                    break;
                case ("PNT"):
                    measure = MeasureConst.PNT;
                    break;
                case ("POLYLINE"):
                    measure = MeasureConst.POLYLINE;
                    break;
                case ("STR"):
                    measure = MeasureConst.STR;
                    break;
            }
        return measure;
    }

    public static string FormatMeasureConst(MeasureConst measure)
    {
        // This is the inverse of ParseMeasureConst, so each listed member's text parses back to
        // the same member. A value without a case here gives "", which parses back as Undefined.
        string type = string.Empty;
            switch (measure)
            {
                case MeasureConst.Undefined:
                    type = string.Empty;
                    break;
                case MeasureConst.AC:
                    type = "AC";
                    break;
                case MeasureConst.C:
                    type = "C";
                    break;
                case MeasureConst.C_D:
                    type = "C/D";
                    break;
                case MeasureConst.CM:
                    type = "CM";
                    break;
                case MeasureConst.D:
                    type = "D";
                    break;
                case MeasureConst.DL:
                    type = "DL";
                    break;
                case MeasureConst.DP:
                    type = "DP";
                    break;
                case MeasureConst.DT:
                    type = "DT";
                    break;
                case MeasureConst.F_I:
                    type = "F/I";
                    break;
                case MeasureConst.FT:
                    type = "FT";
                    break;
                case MeasureConst.HA:
                    type = "HA";
                    break;
                case MeasureConst.IN:
                    type = "IN";
                    break;
                case MeasureConst.IN_F:
                    type = "IN/F";
                    break;
                case MeasureConst.KM:
                    type = "KM";
                    break;
                case MeasureConst.M:
                    type = "M";
                    break;
                case MeasureConst.MI:
                    type = "MI";
                    break;
                case MeasureConst.MI_F:
                    type = "MI/F";
                    break;
                case MeasureConst.MM:
                    type = "MM";
                    break;
                case MeasureConst.NM:
                    type = "NM";
                    break;
                case MeasureConst.P:
                    type = "P";
                    break;
                case MeasureConst.PT:
                    type = "PT";
                    break;
                case MeasureConst.P_PT:
                    type = "P/PT";
                    break;
                case MeasureConst.YD:
                    type = "YD";
                    break;
                case MeasureConst.AD:
                    type = "AD";
                    break;
                case MeasureConst.AM:
                    type = "AM";
                    break;
                case MeasureConst.AS:
                    type = "AS";
                    break;
                case MeasureConst.DA:
                    type = "DA";
                    break;
                case MeasureConst.DEG:
                    type = "DEG";
                    break;
                case MeasureConst.RAD:
                    type = "RAD";
                    break;
                case MeasureConst.DE:
                    type = "DE";
                    break;
                case MeasureConst.ED:
                    type = "ED";
                    break;
                case MeasureConst.EH:
                    type = "EH";
                    break;
                case MeasureConst.EM:
                    type = "EM";
                    break;
                case MeasureConst.ES:
                    type = "ES";
                    break;
                case MeasureConst.EW:
                    type = "EW";
                    break;
                case MeasureConst.DATE:
                    type = "DATE";
                    break;
                case MeasureConst.BOOL:
                    type = "BOOL";
                    break;
                case MeasureConst.COLOR:
                    type = "COLOR";
                    break;
                case MeasureConst.CY:
                    type = "CY";
                    break;
                case MeasureConst.GUID:
                    type = "GUID";
                    break;
                case MeasureConst.MULTIDIM:
                    type = "MULTIDIM";
                    break;
                case MeasureConst.NUM:
                    type = "NUM";
                    break;
                case MeasureConst.NURBS:
                    type = "NURBS";
                    break;
                case MeasureConst.PER:
                    type = "PER";
                    break;
                case MeasureConst.PNT:
                    type = "PNT";
                    break;
                case MeasureConst.POLYLINE:
                    type = "POLYLINE";
                    break;
                case MeasureConst.STR:
                    type = "STR";
                    break;
            }
        return type;
    }

    public static string FormatTypeValue(TypeValue value)
    {
        // The mapping does not follow the member names. Group is written as "1", Guide as "2",
        // Foreign as "3", and Shape as the literal text "Undefined", while TypeValue.Undefined is
        // written as "".
        string type = "Undefined";
        switch (value)
        {
            case TypeValue.Undefined:
                type = string.Empty;
                break;
            case TypeValue.Group:
                type = "1";
                break;
            case TypeValue.Shape:
                type = "Undefined";
                break;
            case TypeValue.Guide:
                type = "2";
                break;
            case TypeValue.Foreign:
                type = "3";
                break;
            // Any other TypeValue goes to DiagramErrors.ThrowDiagramError with the value's name in
            // the message. If that call returns, the "Undefined" text set above is what comes
            // back.
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Attempting to write an unknown type: {0}", new string[] { value.ToString() }));
                break;
        }
        return type;
    }

    public static TypeValue ParseTypeValue(string value)
    {
        // Group is the fallback, so any text not listed below, including null, is read as Group
        // rather than reported. The literal "Undefined" parses to Shape, which mirrors
        // FormatTypeValue.
        TypeValue type = TypeValue.Group;
        switch (value)
        {
            case (""):
                type = TypeValue.Undefined;
                break;
            case ("1"):
                type = TypeValue.Group;
                break;
            case ("Undefined"):
                type = TypeValue.Shape;
                break;
            case ("2"):
                type = TypeValue.Guide;
                break;
            case ("3"):
                type = TypeValue.Foreign;
                break;
        }
        return type;
    }

    public static TypeValue ConvertShapeKind(VisioSectionType value)
    {
        // Maps the four shape-related section kinds onto the matching TypeValue members. Any other
        // section kind goes to DiagramErrors.ThrowDiagramError and, if that call returns,
        // TypeValue.Undefined.
        TypeValue type = TypeValue.Undefined;
        switch (value)
        {
            case VisioSectionType.Shape:
                type = TypeValue.Shape;
                break;
            case VisioSectionType.ShapeGroup:
                type = TypeValue.Group;
                break;
            case VisioSectionType.ShapeGuide:
                type = TypeValue.Guide;
                break;
            case VisioSectionType.ShapeForeign:
                type = TypeValue.Foreign;
                break;
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Attempting to write an unknown type: {0}", new string[] { value.ToString() }));
                break;
        }
        return type;
    }

    public static WindowTypeValue ParseWindowType(string value)
    {
        // Both "Drawing" and "0" give Drawing, but FormatWindowType always writes "Drawing", so
        // "0" does not survive a round trip. Unknown text, including null, reaches the default
        // branch.
        WindowTypeValue type = WindowTypeValue.Drawing;
        switch (value)
        {
            case (""):
                type = WindowTypeValue.Undefined;
                break;
            case ("Drawing"):
            case ("0"):
                type = WindowTypeValue.Drawing;
                break;
            case ("Sheet"):
                type = WindowTypeValue.Sheet;
                break;
            case ("Stencil"):
                type = WindowTypeValue.Stencil;
                break;
            case ("Icon"):
                type = WindowTypeValue.Icon;
                break;
            default:
                // When value is null, the message is built with a null argument.
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Unknown Window Value: {0}", new string[] { value }));
                break;
        }
        return type;
    }

    public static string FormatWindowType(WindowTypeValue value)
    {
        // "" stands for Undefined so that ParseWindowType maps it back. Values outside the five
        // listed members go to DiagramErrors.ThrowDiagramError and otherwise return "Drawing".
        string type = "Drawing";
        switch (value)
        {
            case WindowTypeValue.Undefined:
                type = string.Empty;
                break;
            case WindowTypeValue.Drawing:
                type = "Drawing";
                break;
            case WindowTypeValue.Stencil:
                type = "Stencil";
                break;
            case WindowTypeValue.Sheet:
                type = "Sheet";
                break;
            case WindowTypeValue.Icon:
                type = "Icon";
                break;
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Unknown Window Value: {0}", new string[] { value.ToString() }));
                break;
        }
        return type;
    }

    public static ContainerTypeValue ParseContainerType(string value)
    {
        // Text matching is case-sensitive. Anything other than "" or the four names, including
        // null, is passed to DiagramErrors.ThrowDiagramError, and Document is returned if that
        // call returns.
        ContainerTypeValue type = ContainerTypeValue.Document;
        switch (value)
        {
            case (""):
                type = ContainerTypeValue.Undefined;
                break;
            case ("Document"):
                type = ContainerTypeValue.Document;
                break;
            case ("Page"):
                type = ContainerTypeValue.Page;
                break;
            case ("Master"):
                type = ContainerTypeValue.Master;
                break;
            case ("Style"):
                type = ContainerTypeValue.Style;
                break;
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Unknown ContainerType: {0}", new string[] { value }));
                break;
        }
        return type;
    }

    public static string FormatContainerType(ContainerTypeValue value)
    {
        // Each member is written as its own name and Undefined as "", which is exactly the text
        // ParseContainerType accepts.
        string type = "Document";
        switch (value)
        {
            case ContainerTypeValue.Undefined:
                type = string.Empty;
                break;
            case ContainerTypeValue.Document:
                type = "Document";
                break;
            case ContainerTypeValue.Page:
                type = "Page";
                break;
            case ContainerTypeValue.Master:
                type = "Master";
                break;
            case ContainerTypeValue.Style:
                type = "Style";
                break;
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Unknown ContainerType: {0}", new string[] { value.ToString() }));
                break;
        }
        return type;
    }

    public static ForeignType ParseForeignType(string value)
    {
        // Unlike the window and container parsers, text with no match is silently read as
        // Undefined and not reported. The short file texts "EMF" and "Meta" map to EnhMetafile and
        // Metafile.
        ForeignType type = ForeignType.Undefined;

        switch (value)
        {
            case (""):
                type = ForeignType.Undefined;
                break;
            case ("Object"):
                type = ForeignType.Object;
                break;
            case ("EMF"):
                type = ForeignType.EnhMetafile;
                break;
            case ("Meta"):
                type = ForeignType.Metafile;
                break;
            case ("Bitmap"):
                type = ForeignType.Bitmap;
                break;
            case ("Ink"):
                type = ForeignType.Ink;
                break;
        }
        return type;
    }

    public static string FormatForeignType(ForeignType value)
    {
        // This inverts ParseForeignType: EnhMetafile is written as "EMF" and Metafile as "Meta",
        // and any unlisted value gives "".
        string type = string.Empty;
        switch (value)
        {
            case ForeignType.Undefined:
                type = string.Empty;
                break;
            case ForeignType.Object:
                type = "Object";
                break;
            case ForeignType.EnhMetafile:
                type = "EMF";
                break;
            case ForeignType.Metafile:
                type = "Meta";
                break;
            case ForeignType.Bitmap:
                type = "Bitmap";
                break;
            case ForeignType.Ink:
                type = "Ink";
                break;
        }
        return type;
    }

    public static CompressionType ParseCompressionType(string value)
    {
        // Parsing accepts aliases: "Jpeg" and "JPEG" both give JPEG, and "HTML" and "No" both give
        // No. Unknown text goes to DiagramErrors.ThrowDiagramError and otherwise gives Undefined.
        CompressionType type = CompressionType.Undefined;

        switch (value)
        {
            case (""):
                type = CompressionType.Undefined;
                break;
            case ("GIF"):
                type = CompressionType.GIF;
                break;
            case ("Jpeg"):
            case ("JPEG"):
                type = CompressionType.JPEG;
                break;
            case ("HTML"):
            case ("No"):
                type = CompressionType.No;
                break;
            case ("PNG"):
                type = CompressionType.PNG;
                break;
            case ("TIFF"):
                type = CompressionType.TIFF;
                break;
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Unknown ContainerType: {0}", new string[] { value }));
                break;
        }
        return type;
    }

    public static string FormatCompressionType(CompressionType value)
    {
        // Only one spelling is written for each alias group, "Jpeg" for JPEG and "No" for No, so
        // text read as "JPEG" or "HTML" is written back differently.
        string type = string.Empty;
        switch (value)
        {
            case CompressionType.Undefined:
                type = string.Empty;
                break;
            case CompressionType.No:
                type = "No";
                break;
            case CompressionType.JPEG:
                type = "Jpeg";
                break;
            case CompressionType.GIF:
                type = "GIF";
                break;
            case CompressionType.TIFF:
                type = "TIFF";
                break;
            case CompressionType.PNG:
                type = "PNG";
                break;
            default:
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat("Unknown ContainerType: {0}", new string[] { value.ToString() }));
                break;
        }
        return type;
    }

    public static string FormatSectionCode(int value)
    {
        // Maps codes 0 to 6 to texts looked up in StringTable by fixed keys; any other code gives
        // "". Keys for codes 0 to 5 are the same ones FormatStyleCode uses.
        string type = string.Empty;
        switch (value)
        {
            case 0:
                type = StringTable.GetString2(-231420291);
                break;
            case 1:
                type = StringTable.GetString2(-231420323);
                break;
            case 2:
                type = StringTable.GetString2(-231420797);
                break;
            case 3:
                type = StringTable.GetString2(-231412290);
                break;
            case 4:
                type = StringTable.GetString2(-231422198);
                break;
            case 5:
                type = StringTable.GetString2(-231421462);
                break;
            case 6:
                type = StringTable.GetString2(-231412528);
                break;
        }
        return type;
    }

    public static string FormatAlignCode(int value)
    {
        // Codes 0 to 5 each map to one StringTable entry, and ParseAlignCode checks the same six
        // keys, so every listed code round-trips. Other codes give "".
        string type = string.Empty;
        switch (value)
        {
            case 0:
                type = StringTable.GetString2(-231466215);
                break;
            case 1:
                type = StringTable.GetString2(-231466002);
                break;
            case 2:
                type = StringTable.GetString2(-231466013);
                break;
            case 3:
                type = StringTable.GetString2(-231466000);
                break;
            case 4:
                type = StringTable.GetString2(-231368140);
                break;
            case 5:
                type = StringTable.GetString2(-231466043);
                break;
        }
        return type;
    }

    public static int ParseAlignCode(string value)
    {
        // -1 means no match. The keys are compared in code order and the first equal one wins.
        // Equals is called on value, so a null value throws NullReferenceException.
        int code = -1;
        if (value.Equals(StringTable.GetString2(-231466215)))
            code = 0;
        else if (value.Equals(StringTable.GetString2(-231466002)))
            code = 1;
        else if (value.Equals(StringTable.GetString2(-231466013)))
            code = 2;
        else if (value.Equals(StringTable.GetString2(-231466000)))
            code = 3;
        else if (value.Equals(StringTable.GetString2(-231368140)))
            code = 4;
        else if (value.Equals(StringTable.GetString2(-231466043)))
            code = 5;
        return code;
    }

    public static string FormatFillCode(int value)
    {
        // Codes 0 to 6 and 8 are listed and any other code, including 7, gives "". Codes 0 and 1
        // use the same keys as FormatSectionCode, and code 8 uses the same key as code 1 of
        // FormatArrowCode.
        string type = string.Empty;
        switch (value)
        {
            case 0:
                type = StringTable.GetString2(-231420291);
                break;
            case 1:
                type = StringTable.GetString2(-231420323);
                break;
            case 2:
                type = StringTable.GetString2(-231412498);
                break;
            case 3:
                type = StringTable.GetString2(-231412511);
                break;
            case 4:
                type = StringTable.GetString2(-231412492);
                break;
            case 5:
                type = StringTable.GetString2(-231412529);
                break;
            case 6:
                type = StringTable.GetString2(-231412542);
                break;
            case 8:
                type = StringTable.GetString2(-231412635);
                break;
        }
        return type;
    }

    public static string FormatStyleCode(int value)
    {
        // Gives the same text as FormatSectionCode for codes 0 to 5, but code 6 gives "" here.
        string type = string.Empty;
        switch (value)
        {
            case 0:
                type = StringTable.GetString2(-231420291);
                break;
            case 1:
                type = StringTable.GetString2(-231420323);
                break;
            case 2:
                type = StringTable.GetString2(-231420797);
                break;
            case 3:
                type = StringTable.GetString2(-231412290);
                break;
            case 4:
                type = StringTable.GetString2(-231422198);
                break;
            case 5:
                type = StringTable.GetString2(-231421462);
                break;
        }
        return type;
    }

    public static string FormatArrowCode(int value)
    {
        // Only codes 0 and 1 are mapped; every other code gives "".
        string type = string.Empty;
        switch (value)
        {
            case 0:
                type = StringTable.GetString2(-231412614);
                break;
            case 1:
                type = StringTable.GetString2(-231412635);
                break;
        }
        return type;
    }

    public static string FormatLabelCode(int value)
    {
        // Codes 12, 18 to 50, 55 and 56 have no case and give "". Code 54 uses the same key as
        // code 0, so both give the same text.
        string type = string.Empty;
        switch (value)
        {
            case 0:
                type = StringTable.GetString2(-231422044);
                break;
            case 1:
                type = StringTable.GetString2(-231422051);
                break;
            case 2:
                type = StringTable.GetString2(-231422351);
                break;
            case 3:
                type = StringTable.GetString2(-231422427);
                break;
            case 4:
                type = StringTable.GetString2(-231422434);
                break;
            case 5:
                type = StringTable.GetString2(-231422220);
                break;
            case 6:
                type = StringTable.GetString2(-231422276);
                break;
            case 7:
                type = StringTable.GetString2(-231422334);
                break;
            case 8:
                type = StringTable.GetString2(-231422597);
                break;
            case 9:
                type = StringTable.GetString2(-231422668);
                break;
            case 10:
                type = StringTable.GetString2(-231422495);
                break;
            case 11:
                type = StringTable.GetString2(-231422556);
                break;
            case 13:
                type = StringTable.GetString2(-231422912);
                break;
            case 14:
                type = StringTable.GetString2(-231422738);
                break;
            case 15:
                type = StringTable.GetString2(-231422760);
                break;
            case 16:
                type = StringTable.GetString2(-231422818);
                break;
            case 17:
                type = StringTable.GetString2(-231423140);
                break;
            case 51:
                type = StringTable.GetString2(-231423225);
                break;
            case 52:
                type = StringTable.GetString2(-231423025);
                break;
            case 53:
                type = StringTable.GetString2(-231423073);
                break;
            case 54:
                type = StringTable.GetString2(-231422044);
                break;
            case 57:
                type = StringTable.GetString2(-231420599);
                break;
        }
        return type;
    }

    public static double NormalizeUnsignedByte(byte val)
    {
        // Scales a byte into the range 0 to 1: 0 gives 0, 255 gives 1, and 128 gives about 0.502.
        return (double)(val / 255.0);
    }

    public static double NormalizeSignedByte(byte val)
    {
        // Divides by 127, so a byte of 127 gives 1.0 and 255 gives about 2.008. The input is an
        // unsigned byte, so the result is never negative.
        return (double)(val / 127.0);
    }

    public static int ParseColumnIndex(string column)
    {
        // -1 is returned for "", for text not found in the letter tables, and for multi-character
        // text whose characters are not all the same. A null column throws when Length is read.
        int val = -1;
        if (column.Length == 1)
        {
            // A single character is looked up in XyFirstLetters, and its position there is the
            // index.
            val = FirstChar(NameTables.ColumnLetterSetA.XyFirstLetters, (column[0]));
        }
        else if ( (column.Length > 1) &&
            (SameChar(column)) )
        {
            int first = FirstChar(NameTables.ColumnLetterSetA.StandardLetters, (column[0]));
            if (first != -1)
            {
                // A repeated letter lands after the single-letter range. For example, if
                // XyFirstLetters has n letters and the letter sits at position 1 in
                // StandardLetters, "BB" gives (2 - 1) × n + 1 = n + 1 and "BBB" gives 2n + 1.
                val = ((column.Length - 1) * NameTables.ColumnLetterSetA.XyFirstLetters.Length) + first;
            }
        }
        return val;
    }

    private static bool SameChar(string s)
    {
        bool ok = true;
        // Reads s[0] without a length check, so it relies on ParseColumnIndex calling it only for
        // strings longer than one character; an empty string would throw here.
        char first = s[0];
        for (int i = 1; i < s.Length; i++)
        {
            if (s[i] != first)
            {
                ok = false;
                break;
            }
        }
        return ok;
    }

    private static int FirstChar(char[] s, char c)
    {
        // A linear scan that returns the position of the first match, or -1 when c is not in the
        // array.
        int pos = -1;
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == c)
            {
                pos = i;
                break;
            }
        }
        return pos;
    }

    internal static string GetFileBaseName(string fullNameFile)
    {
        // Directories are removed first and then the last extension, so "C:\plans\site.plan.vsd"
        // gives "site.plan". Path.GetFileNameWithoutExtension returns null for the null that
        // GetFileNameOnly passes through.
        return System.IO.Path.GetFileNameWithoutExtension(GetFileNameOnly(fullNameFile));
    }

    internal static string GetFileNameOnly(string fullNameFile)
    {
        // Null returns null before Path.GetFileName is called. Other text keeps everything after
        // the last directory separator, so a path ending in a separator gives "".
        if (fullNameFile == null)
            return null;            

        string fileName = System.IO.Path.GetFileName(fullNameFile);

        return fileName;
    }
}
