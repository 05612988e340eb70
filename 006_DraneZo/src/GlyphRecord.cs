/*
 * Mutable record behind ILayoutSettings that stores a family name, index, offset, size, variant
 * and level through getter and setter pairs. The ILayoutSettings copy constructor copies every
 * value except the level, which stays 0. The IIndexedCollection3 member pair stores nothing.
 * ToString prints the values under labels that differ from the field names.
 */
using System;


internal sealed class GlyphRecord : ILayoutSettings
{
    protected internal string familyName;

    protected internal int index;

    protected internal int offset;

    protected internal int size;

    protected internal int Variant;

    protected internal int level;


    public GlyphRecord(int index)
    {
        this.index = index;
    }

    /// <summary>
    /// The level is not read from the source.
    /// </summary>
    public GlyphRecord(ILayoutSettings source)
    {
        this.familyName = source.GetFamilyName();
        this.index = source.GetIndex();
        this.offset = source.__n6666978e3dd3853be27acabf();
        this.size = source.GetSize();
        this.Variant = source.GetVariant();
    }

    public GlyphRecord(int index, string familyName)
    {
        this.index = index;
        this.familyName = familyName;
    }

    public GlyphRecord(int index, string familyName, int variant)
    {
        this.index = index;
        this.familyName = familyName;
        this.Variant = variant;
    } 

    #region ILayoutSettings Members

    #region Properties


    public int GetIndex()
    {
        return this.index;
    }

    public void SetIndex(int value)
    {
        this.index = value;
    }

    public int __n6666978e3dd3853be27acabf()
    {
        return this.offset;
    }

    public void SetOffset(int value)
    {
        this.offset = value;
    }

    public int GetSize()
    {
        return this.size;
    }

    public void SetSize(int value)
    {
        this.size = value;
    }

    public int GetVariant()
    {
        return this.Variant;
    }

    public void SetVariant(int value)
    {
        this.Variant = value;
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
    }

    public string GetFamilyName()
    {
        return this.familyName;
    }

    public void __n6ee56eedc12323ab9289f713(string value)
    {
        this.familyName = value;
    }

    #endregion

    /// <summary>
    /// Always returns null, and the matching setter below discards its value.
    /// </summary>
    public IIndexedCollection3 __n7459589e0b68beeb1227b0ca()
    {
        return null;
    }

    public void __ndaf7f1b20265e981960d215c(IIndexedCollection3 value)
    {
    }

    #endregion

    public override string ToString()
    {
        string pageNumber = string.Empty;
        // The PageNumber part is printed only when Variant is above zero.
        if (this.Variant > 0)
        {
            pageNumber = "PageNumber: " + this.Variant;
        }
        string text = this.GetFamilyName();
        // CR, LF and tab become the two-character texts /r, /n and /t so the result stays on one
        // line, and a null name prints as NULL.
        if (text != null)
        {
            text = text.Replace("\r", "/r");
            text = text.Replace("\n", "/n");
            text = text.Replace("\t", "/t");
        }
        else
            text = "NULL";

        // Labels map as color=level, text=familyName, font=index, x=offset, y=size. For example,
        // level 2, "A\tB", index 3, Variant 0, offset 10 and size 12 give TextLine { color=2
        // text:"A/tB" font:3  x:10 y:12 }, with two spaces because pageNumber is empty.
        return "TextLine { color=" + this.GetLevel() +
            " text:\"" + text +
            "\" font:" + this.index + " " + pageNumber + " x:" +
            this.offset + " y:" + this.GetSize() + " }";
    }
}
