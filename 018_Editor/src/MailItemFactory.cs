/*
 * Maps Aspose.Email FileFormatType values to a fixed set of CssProperty instances. Each instance
 * stores its number as text under XmlName. FromFormatType finds an instance from an enum value.
 * ReadFormatType goes the other way, scanning a node's attributes for each instance's key and
 * parsing the first match back into the enum.
 */
using System;
using Aspose.Email;

internal sealed partial class MailItemFactory : CssProperty
{
    /// <summary>
    /// Stores the number as its decimal string, so the lookups below compare text rather than
    /// integers.
    /// </summary>
    private MailItemFactory(int value) : base(XmlName, value.ToString()) { }

    public MailItemFactory() { }

    public static readonly MailItemFactory FormatTwo = new MailItemFactory(2);
    public static readonly MailItemFactory FormatOne = new MailItemFactory(1);
    public static readonly MailItemFactory FormatSix = new MailItemFactory(6);
    public static readonly MailItemFactory FormatFour = new MailItemFactory(4);
    public static readonly MailItemFactory FormatFive = new MailItemFactory(5);
    public static readonly MailItemFactory FormatTen = new MailItemFactory(10);
    public static readonly MailItemFactory FormatThree = new MailItemFactory(3);
    public static readonly MailItemFactory FormatEight = new MailItemFactory(8);
    public static readonly MailItemFactory FormatEleven = new MailItemFactory(11);
    public static readonly MailItemFactory FormatSeven = new MailItemFactory(7);
    public static readonly MailItemFactory FormatNine = new MailItemFactory(9);

    /// <summary>
    /// Compares each instance's Value with the enum's integer as text, so a type of 4 matches
    /// FormatFour; a type with no instance returns null.
    /// </summary>
    internal static MailItemFactory FromFormatType(Aspose.Email.FileFormatType type)
    {
        foreach (var item in CssProperty.EnumerateAll<MailItemFactory>())
        {
            if (item.Value.Equals(((int)type).ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return item;
            }
        }

        return null;
    }

    internal static Aspose.Email.FileFormatType ReadFormatType(HtmlNode formatInfo)
    {
        foreach (var item in CssProperty.EnumerateAll<MailItemFactory>())
        {
            INamedValue info = formatInfo.GetAttributes().GetNamedItem(item.GetKey());
            // An attribute counts only when its text equals the instance's value exactly, using an
            // ordinal, case-sensitive comparison. If no attribute matches, the enum's default is
            // returned.
            if (info != null && item.Value == info.Value)
                return (Aspose.Email.FileFormatType)int.Parse(info.Value, System.Globalization.NumberStyles.Integer);
        }

        return default(Aspose.Email.FileFormatType);
    }
}
