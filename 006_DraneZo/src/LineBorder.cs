/*
 * Holds a border's width, style and dash pattern, each settable and readable as is, with the
 * nullable fields able to stay unset.
 */
using DraneZo.Annotations;

internal sealed class LineBorder
{
    #region Fields

    private int? _width;

    private BorderStyle? _style;

    private int[] _dashes;

    #endregion // Fields

    #region Properties

    public int? Width
    {
        get
        {
            var result = _width;
            return result;
        }
        set => _width = value;
    }

    public BorderStyle? Style
    {
        get
        {
            var result = _style;
            return result;
        }
        set => _style = value;
    }

    public int[] Dashes
    {
        get
        {
            var result = _dashes;
            // The stored array reference is returned without a copy, so changing its elements
            // changes this border's dashes.
            return result;
        }
        set => _dashes = value;
    }

    #endregion // Properties
}
