//.net 
using System;

/// <summary>
/// A formula record that carries one string and one integer. The factory methods choose the formula
/// kind and decide which values are passed to the base through mmr.
/// </summary>
internal sealed class TypedValueRecord : FormulaBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _posY;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string _text;

    /// <summary>
    /// isX selects kind ansh, otherwise ansi. posX and textBlock go to the base through mmr, while
    /// posY and text are kept here and later returned by GetNumericValue and GetStringValue.
    /// </summary>
    internal TypedValueRecord(String etype, bool isX, int posX, int posY, Reference textBlock, String text)
        : base(etype, isX ? FormulaKind.ansh : FormulaKind.ansi)
    {
        mmr(posX);
        mmr(textBlock);
        this._posY = posY;
        this._text = text;
    }

    internal TypedValueRecord(String etype, FormulaKind maths)
        : base(etype, maths)
    { }

    /// <summary>
    /// Leaves _posY at 0 and _text null.
    /// </summary>
    internal TypedValueRecord()
    { }

    /// <summary>
    /// The label, ref and text factories differ only in kind (ansh, ansj, ansi). Each one passes
    /// textBlock to mmr, stores the text, and leaves _posY at 0.
    /// </summary>
    internal static TypedValueRecord CreateLabelRecord(String etype, Reference textBlock, String text)
    {
        TypedValueRecord _this = new TypedValueRecord(etype, FormulaKind.ansh);
        _this.mmr(textBlock);
        _this._text = text;
        return _this;
    }

    internal static TypedValueRecord CreateRefRecord(String etype, Reference textBlock, String text)
    {
        TypedValueRecord _this = new TypedValueRecord(etype, FormulaKind.ansj);
        _this.mmr(textBlock);
        _this._text = text;
        return _this;
    }

    internal static TypedValueRecord CreateTextRecord(String etype, Reference textBlock, String text)
    {
        TypedValueRecord _this = new TypedValueRecord(etype, FormulaKind.ansi);
        _this.mmr(textBlock);
        _this._text = text;
        return _this;
    }

    /// <summary>
    /// The two string factories use kinds ansl and ansm and store only the text. No mmr call is
    /// made, so no reference reaches the base.
    /// </summary>
    internal static TypedValueRecord CreateStringRecord(String etype, String text)
    {
        TypedValueRecord _this = new TypedValueRecord(etype, FormulaKind.ansl);
        _this._text = text;
        return _this;
    }

    internal static TypedValueRecord CreateAltStringRecord(String etype, String text)
    {
        TypedValueRecord _this = new TypedValueRecord(etype, FormulaKind.ansm);
        _this._text = text;
        return _this;
    }

    /// <summary>
    /// Passes etype, textBlock and tag through mmr in that order, and cm through mms. _text stays
    /// null and _posY stays 0, so both getters return defaults for this record.
    /// </summary>
    internal static TypedValueRecord CreateRangeRecord(String etype, Reference textBlock, long tag, long cm)
    {
        TypedValueRecord _this = new TypedValueRecord(etype, FormulaKind.ansk);
        _this.mmr(etype);
        _this.mmr(textBlock);
        _this.mmr(tag);
        _this.mms(cm);
        return _this;
    }

    public int GetNumericValue()
    {
        return this._posY;
    }

    public String GetStringValue()
    {
        return this._text;
    }
}
