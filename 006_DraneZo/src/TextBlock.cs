/*
 * Holds a positioned word of text for layout and rendering: its text, an optional alternate
 * display text, size, font, opacity, highlight state and line count, with visitors and renderers
 * dispatched through VisitMzu.
 */
using System;

[Serializable]
internal sealed class TextBlock : Element2
{
    #region Fields - Private
    private bool _useAltText;
    #endregion

    private int _lineCount;
    private bool _isHighlighted;
    private float _opacity;
    private string _text = string.Empty;
    private string _displayText = string.Empty;
    private System.Drawing.SizeF _size = System.Drawing.SizeF.Empty;

    private ColorValue9 _alignment = ColorValue9.Black;
    /// <summary>
    /// Built once in the static constructor and shared by every instance that never calls SetFont.
    /// </summary>
    private static readonly TextFont DefaultFont;
    private TextFont _font = DefaultFont;

    #region Constructors
    static TextBlock()
    {
        DefaultFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), 12f, System.Drawing.FontStyle.Regular);
    }

    /// <summary>
    /// The box is widened by 3.5 and moved left by 1.75, leaving 1.75 of padding on each side: a
    /// word at (10, 5) with width 20 becomes a box at (8.25, 5) with width 23.5.
    /// </summary>
    public TextBlock(System.Drawing.PointF point, string text, System.Drawing.SizeF wordSize, bool useAltText)
        :base(new System.Drawing.PointF(point.X - 1.75f, point.Y), text)
    { 
        this._size = new System.Drawing.SizeF(wordSize.Width + 3.5f, wordSize.Height);
        this._useAltText = useAltText; 
    }
    #endregion Constructors
    #region Methods - Public

    /// <summary>
    /// Leaves the size empty and both texts blank until the setters are called.
    /// </summary>
    public TextBlock()
    {
    }

    public override void Accept(NodeVisitor8 visitor)
    { 
        NodeVisitor8 byWord = visitor;
        byWord.VisitMzu(this);
    }


    public override void Accept(ElementRenderer4 renderer)
    {
        ElementRenderer4 byWord = renderer;
        byWord.VisitMzu(this);
    }


    /// <summary>
    /// Returns this instance whatever type is requested.
    /// </summary>
    public override Node5 GetByType(Type type)
    {
        return this;
    }

    public bool GetUseAltText()
    {
        return this._useAltText;
    }

    public void SetUseAltText(bool useAltText)
    {
        this._useAltText = useAltText;
    }

    public int GetLineCount()
    {
        return this._lineCount;
    }

    public void SetLineCount(int lineCount)
    {
        this._lineCount = lineCount;
    }
    public string GetText()
    {
        return this._text;
    }
    public void SetText(string text)
    {
        this._text = text;
    }

    /// <summary>
    /// With alternate text on, the display text is kept apart from GetText; otherwise both read and
    /// write the same field, so SetDisplayText then overwrites the text.
    /// </summary>
    public string GetDisplayText()
    {
        if (_useAltText)
        {
            return this._displayText;
        }
        return this._text;
    }

    public void SetDisplayText(string text)
    {
        if (_useAltText)
        { 
            this._displayText = text; 
        } 
        else 
        { 
            this._text = text; 
        }
    }

    public TextFont GetFont()
    {
        return this._font;
    }

    public void SetFont(TextFont font)
    {
        this._font = font;
    }

    public System.Drawing.SizeF GetSize()
    {
        return this._size;
    }

    public void SetSize(System.Drawing.SizeF size)
    {
        this._size = size;
    }

    public ColorValue9 GetAlignment()
    {
        return this._alignment;
    }

    public void SetAlignment(ColorValue9 alignment)
    {
        this._alignment = alignment;
    }
    #endregion
    #region Properties - Public

    /// <summary>
    /// Bounds combine the base position with the stored size, so they already include the padding
    /// added by the four-argument constructor.
    /// </summary>
    public override System.Drawing.RectangleF GetBounds()
    {
        System.Drawing.PointF position = GetPosition();
        return new System.Drawing.RectangleF(position, GetSize());
    }

    public float GetOpacity()
    {
        return this._opacity;
    }

    public void SetOpacity(float opacity)
    {
        this._opacity = opacity;
    }

    public bool GetIsHighlighted()
    {
        return this._isHighlighted;
    }

    public void SetIsHighlighted(bool isHighlighted)
    {
        this._isHighlighted = isHighlighted;
    }
 
    #endregion  Public Properties
}
