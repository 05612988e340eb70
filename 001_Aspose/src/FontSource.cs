/*
 * Holds a font description read from one of two binary layouts and turns it into a MeasuredFont.
 * ReadFromStream reads 16-bit size fields and decodes the face name with the charset's code page.
 * ReadFromReader reads a record id, 32-bit fields and a UTF-16 name cut at the first NUL. GetStyle
 * derives bold, italic, underline and strikeout from the fields read and keeps the result.
 */
using System;
using System.Drawing;
using System.Text;

internal sealed class FontSource : FormatElement
{
    private uint recordId;

    private FontStyle style;

    private int height;

    private int width;

    private int weight;

    private bool italic;

    private bool underline;

    private bool strikeout;

    private string faceName;

    private int charSet;

    internal FontSource()
    {
        height = 0;
        width = 0;
        weight = 0;
        style = FontStyle.Regular;
        italic = false;
        underline = false;
        strikeout = false;
        faceName = StringTable.Get(-301239284);
    }

    internal void ReadFromStream(BinaryInput input)
    {
        height = input.ReadInt16();
        // Fields that are read and discarded keep the read position in step with the layout.
        input.ReadInt16();
        width = input.ReadInt16();
        input.ReadInt16();
        weight = input.ReadInt16();
        italic = input.ReadBoolean();
        underline = input.ReadBoolean();
        strikeout = input.ReadBoolean();
        charSet = input.ReadByte();
        input.ReadByte();
        input.ReadByte();
        input.ReadByte();
        input.ReadByte();
        // charSet is read before the name, so GetEncoding uses the value just read.
        faceName = input.ReadString(32, GetEncoding()).Trim();
    }

    internal void ReadFromReader(ExtendedBinaryInput input)
    {
        recordId = input.ReadUInt32();
        height = input.ReadInt32();
        input.ReadInt32();
        width = input.ReadInt32();
        input.ReadInt32();
        weight = input.ReadInt32();
        italic = input.ReadBoolean();
        underline = input.ReadBoolean();
        strikeout = input.ReadBoolean();
        charSet = input.ReadByte();
        input.ReadByte();
        input.ReadByte();
        input.ReadByte();
        input.ReadByte();
        faceName = input.ReadUnicodeString(32).Trim();
        // Trim does not remove NUL characters, so the name is cut at the first one; "Arial"
        // followed by NULs becomes "Arial".
        for (int i = 0; i < faceName.Length; i++)
        {
            if (faceName[i] == '\0')
            {
                faceName = faceName.Substring(0, i);
                return;
            }
        }
    }

    internal MeasuredFont CreateFont()
    {
        return MeasuredFont.Create(faceName, GetSize(), GetStyle());
    }

    internal FontStyle GetStyle()
    {
        // The computed style is stored in style, so later calls return it without looking at the
        // fields again. While no flag applies, style stays Regular and is recomputed on each call.
        if (style != FontStyle.Regular)
        {
            return style;
        }
        // A weight of 700 or more counts as bold; 400 does not.
        if (weight >= 700)
        {
            style |= FontStyle.Bold;
        }
        if (italic)
        {
            style |= FontStyle.Italic;
        }
        if (underline)
        {
            style |= FontStyle.Underline;
        }
        if (strikeout)
        {
            style |= FontStyle.Strikeout;
        }
        return style;
    }

    private float GetSize()
    {
        // A negative height gives the same size as a positive one, so -16 and 16 both yield 16,
        // and zero falls back to 12.
        if (height != 0)
        {
            return Math.Abs(height);
        }
        return 12f;
    }

    ElementKind3 FormatElement.GetKind()
    {
        return ElementKind3.Font;
    }

    public uint RecordId
    {
        get { return recordId; }
        set { recordId = value; }
    }

    internal float GetScale()
    {
        // A width of 120 gives a scale of 12.
        return width / 10f;
    }

    internal string GetFaceName()
    {
        return faceName;
    }

    internal void SetFaceName(string name)
    {
        faceName = name;
    }

    internal Encoding GetEncoding()
    {
        return Encoding.GetEncoding(EncodingTables.GetCodePage(GetCharSet(), 1252));
    }

    internal int GetCharSet()
    {
        return charSet;
    }
}
