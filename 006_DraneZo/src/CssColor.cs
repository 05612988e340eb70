/*
 * Pairs two unsigned values with hex text, which is parsed as a hexadecimal number only when it is
 * longer than four characters.
 */
using System.Globalization;
using Aspose.Pcl;
using Aspose.Pcl.Creader.Attr;

internal struct CssColor
{
    public CssColor(uint first, uint second, string hexText)
    {
        this.First = first;
        this.Second = second;
        this.HexText = hexText;
    }
    public bool IsLongForm()
    {
        return this.HexText.Length > 4;
    }
    public uint ParseHexValue()
    {
        // For example, "FFF" yields 0 while "FF8800" yields 0xFF8800.
        if (this.HexText.Length <= 4)
        {
            return 0U;
        }
        return uint.Parse(this.HexText, NumberStyles.HexNumber);
    }
    public uint First;
    public uint Second;
    public string HexText;
}
