/*
 * Abstract base that holds a byte buffer and shares number formats among its subclasses. The
 * static constructor builds three NumberFormatInfo objects from one culture, sets a two-decimal
 * and a four-decimal variant, and also sets that culture on whichever thread first touches the
 * type. FormatNumber renders floats with one of these formats.
 */
using System.Globalization;
using System.Threading;

internal abstract class NumberFormatterBase : IBinaryData
{
    internal bool IsEnabled;

    protected static string DefaultLabel;

    public static NumberFormatInfo TwoDigitFormat;

    internal static NumberFormatInfo FourDigitFormat;

    internal static NumberFormatInfo DefaultFormat;

    private byte[] data;

    static NumberFormatterBase()
    {
        DefaultLabel = StringDecoder2.GetString(1581196780);
        TwoDigitFormat = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
        FourDigitFormat = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
        // Each CreateSpecificCulture call yields its own instance, so the digit changes below
        // affect only TwoDigitFormat and FourDigitFormat, and DefaultFormat keeps the culture's
        // default.
        DefaultFormat = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
        Thread.CurrentThread.CurrentCulture = new CultureInfo(StringDecoder2.GetString(1580696624));
        TwoDigitFormat.NumberDecimalDigits = 2;
        FourDigitFormat.NumberDecimalDigits = 4;
    }

    public abstract string GetKey();

    public virtual bool IsReadOnly()
    {
        return false;
    }

    public virtual bool IsShared()
    {
        return false;
    }

    public abstract int ParseValue(string text);

    public virtual byte[] GetBytes()
    {
        return data;
    }

    public virtual void SetBytes(byte[] value)
    {
        data = value;
    }

    public abstract void Accept(IGraphicsContext3 visitor);

    internal virtual string FormatNumber(float value, NumberFormatInfo format)
    {
        string text = value.ToString();
        if (text.EndsWith("C") || value == 0f)
        {
            text = ((int)value).ToString();
        }
        if (format != null)
        {
            // Only a format with exactly 2 decimal digits gives "F2"; any other gives "F4", so
            // 1.5f becomes 1.5000 with FourDigitFormat, using the culture's decimal separator. A
            // null format uses "F2" in the current culture.
            text = ((format.NumberDecimalDigits != 2) ? value.ToString("F4", format) : value.ToString("F2", format));
        }
        else
        {
            text = value.ToString("F2");
        }
        if (text.Length == 0)
        {
            text = "0";
        }
        return text;
    }

    public static void SetDefaultLabel(string value)
    {
        DefaultLabel = value;
    }

    public abstract override string ToString();
}
