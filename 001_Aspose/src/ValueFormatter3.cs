/*
 * Formats values into ConvertedValue through a ChartFormat table built from a country code or a
 * culture. One FormatContext and one FontSelection are reused by every call, so each method first
 * sets the context's text format. It is set to null for plain formatting, or to the shared
 * FontSelection after loading it with a font and zoom. FormatStyled picks the format entry from a
 * Style and attaches the font only for General output.
 */
using System;
using Aspose.Cells;

internal sealed class ValueFormatter3
{
    private ChartFormat formatTable;
    private FontSelection fontSelection;
    private FormatContext context = new FormatContext();

    public ValueFormatter3(CountryCode countryCode, string fontName, int fontSize, System.Drawing.FontStyle fontStyle)
    {
        formatTable = new ChartFormat(countryCode);
        SetFont(fontName, fontSize, fontStyle);
    }

    public ValueFormatter3(System.Globalization.CultureInfo culture, string fontName, int fontSize, System.Drawing.FontStyle fontStyle)
    {
        formatTable = new ChartFormat(culture);
        SetFont(fontName, fontSize, fontStyle);
    }

    public void SetFont(string fontName, int fontSize, System.Drawing.FontStyle fontStyle)
    {
        fontSelection = new FontSelection(fontName, fontSize, fontStyle, false);
    }

    public ConvertedValue FormatByName(object value, string format, bool isLocal)
    {
        // Clears any font left in the shared context by an earlier font-aware call.
        context.SetTextFormat(null);
        return formatTable.GetFormat(format, isLocal).Format(context, value);
    }

    public ConvertedValue FormatByIndex(object value, int number)
    {
        context.SetTextFormat(null);
        return formatTable.GetBuiltInFormat(number).Format(context, value);
    }

    public ConvertedValue FormatWithFont(object value, string format, string fontName, int fontSize, System.Drawing.FontStyle fontStyle, double zoom, bool isLocal)
    {
        // Changes the shared FontSelection, so the font set by the constructor or SetFont is also
        // replaced for later calls.
        fontSelection.SetFont(fontName, fontSize, fontStyle);
        fontSelection.SetZoom(zoom);
        context.SetTextFormat(fontSelection);
        return formatTable.GetFormat(format, isLocal).Format(context, value);
    }

    public ConvertedValue FormatStyled(object value, Style style, double zoom, bool isLocal)
    {
        bool useFont = false;
        // value must not be null; its type code lets a conditional format pick its section.
        TypeCode typeCode = Type.GetTypeCode(value.GetType());
        FormatEntry entry;
        // A null or empty custom string means the style's number decides: 0 is General with font,
        // and any other number picks a built-in format.
        if (style.GetCustom() == null || style.GetCustom() == string.Empty)
        {
            if (style.Number == 0)
            {
                entry = formatTable.GetGeneralFormat();
                useFont = true;
            }
            else
            {
                entry = formatTable.GetBuiltInFormat(style.Number);
            }
        }
        else
        {
            entry = formatTable.GetFormat(style.GetCustom(), isLocal);
            if (entry.GetKind() == FormatFlags.Conditional)
            {
                // A conditional format is replaced by the section SelectResult picks for this
                // value, and the General test below applies to that section.
                entry = ((ConditionalToken)entry).SelectResult(context, typeCode, value);
                if (entry.GetKind() == FormatFlags.General)
                {
                    useFont = true;
                }
            }
            else if (entry.GetKind() == FormatFlags.General)
            {
                useFont = true;
            }
        }
        // Only General output is fitted to the style's font and zoom. Other entries format with
        // no text format.
        if (useFont)
        {
            Aspose.Cells.Font font = style.Font;
            fontSelection.SetFont(font.Name, font.Size, font.GetFontStyle());
            fontSelection.SetZoom(zoom);
            context.SetTextFormat(fontSelection);
        }
        else
        {
            context.SetTextFormat(null);
        }
        return entry.Format(context, value);
    }
}
