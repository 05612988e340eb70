using System;

/// <summary>
/// Represents the format settings of a cell that are mapped to an input element.
/// </summary>
internal sealed class CellFormat {
    internal enum FieldKind : byte {
        Text,
        Number,
        TimeOnly,
        DateOnly
    }

    private CellFormat.FieldKind _kind;
    private string _format;
    private string _formula;
    private string _note;
    private bool _hidden = false;
    private ushort _width = 0;
    private ushort _height = 0;

    public CellFormat() {
    }

    /// <summary>Creates a new instance of the <see cref="CellFormat"/> type.</summary>
    /// <param name="formula">The formula of the cell.</param>
    public CellFormat(string formula) {
        this._formula = formula;
    }

    /// <summary>
    /// Gets the kind of the field. (Text/Number/Time/Date)
    /// </summary>
    public CellFormat.FieldKind Kind() {
        return this._kind;
    }

    /// <summary>
    /// Sets the kind of the field. (Text/Number/Time/Date)
    /// </summary>
    public void Kind(CellFormat.FieldKind value) {
        // Casting an arbitrary byte to FieldKind compiles, so undefined values are rejected here
        // before they can reach ToCellValue.
        if (!Enum.IsDefined(value.GetType(), value))
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.bsm(-1069049665), (int)(byte)value, value.GetType());
        this._kind = value;
    }

    /// <summary>
    /// Gets the format of the value.
    /// </summary>
    public string Format() {
        return this._format;
    }

    /// <summary>
    /// Sets the format of the value; blank values are ignored.
    /// </summary>
    public void Format(string value) {
        // A blank value leaves any earlier format in place instead of clearing it.
        if (StringHelpers.IsBlank(value))
            return;
        this._format = value;
    }

    /// <summary>
    /// Gets whether the field is checked.
    /// </summary>
    public bool Hidden() {
        return this._hidden;
    }

    /// <summary>
    /// Sets whether the field is checked.
    /// </summary>
    public void Hidden(bool value) {
        this._hidden = value;
    }

    /// <summary>
    /// Gets the formula of the cell. <seealso cref="Note()"/> 
    /// </summary>
    public string Formula() {
        return this._formula;
    }

    /// <summary>
    /// Sets the formula of the cell.
    /// </summary>
    public void Formula(string value) {
        this._formula = value;
    }

    /// <summary>
    /// Gets the note of the cell. <seealso cref="Formula()"/> 
    /// </summary>
    public string Note() {
        return this._note;
    }

    /// <summary>
    /// Sets the note of the cell.
    /// </summary>
    public void Note(string value) {
        this._note = value;
    }

    /// <summary>
    /// Gets the width of the field.
    /// </summary>
    public ushort Width() {
        // An unset width of zero is reported as 20.
        if (this._width != 0)
            return this._width;
        else
            return 20; //Default Length
    }

    /// <summary>
    /// Sets the width of the field.
    /// </summary>
    public void Width(ushort value) {
        this._width = value;
    }

    /// <summary>
    /// Gets the height of the field.
    /// </summary>
    public ushort Height() {
        return this._height;
    }

    /// <summary>
    /// Sets the height of the field.
    /// </summary>
    public void Height(ushort value) {
        this._height = value;
    }

    /// <summary>
    /// Returns the input element representation of the <see cref="CellFormat"/> settings.
    /// </summary>
    public InputElement ToCellValue() {
        InputElement result = new InputElement();

        // Each field kind maps one-to-one to an input type; the default Text kind applies when
        // Kind was never set.
        switch (this._kind) {
            case CellFormat.FieldKind.Text:
                result.InputType(InputElement.TextRunKind.Text);
                break;
            case CellFormat.FieldKind.Number:
                result.InputType(InputElement.TextRunKind.Number);
                break;
            case CellFormat.FieldKind.TimeOnly:
                result.InputType(InputElement.TextRunKind.Time);
                break;
            case CellFormat.FieldKind.DateOnly:
                result.InputType(InputElement.TextRunKind.Date);
                break;
        }

        if (!StringHelpers.IsBlank(this._formula))
            result.Name(this._formula);

        if (!StringHelpers.IsBlank(this._format))
            result.Value(this._format);

        if (!StringHelpers.IsBlank(this._note))
            result.Placeholder(this._note);

        // Widths of 0 and 20 both mean the default, so no size is written for either.
        if (this._width != 0 && this._width != 20)
            result.Size(this._width);

        if (this._height != 0)
            result.MaxLength(this._height);

        if (this._hidden)
            result.Checked(true);

        return result;
    }
}
