/*
 * A tree node that holds one character with style, format, glyph, font, color, margin, bounds and
 * border values that ReadIdentity copies out of a ParseContext. The getters only hand these values
 * back, so they return defaults until ReadIdentity has run. The node registers itself with its
 * owner document and keeps the scope given to SetParent for GetResult. It takes part in text
 * collection through a private cursor that yields the stored character once and can overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class CharacterCell : TreeNodeBase, IResultProvider2 {
    private StyleSpec style;
    private CellFormatKey brush;
    private GlyphKey pen;
    private BlockValue font;
    private int width;
    private BlockValue secondaryFont;
    private char character;
    private System.Drawing.Color color;
    private int size;
    private Node6 leftMargin;
    private Node6 rightMargin;
    private Value2 bounds;
    private DualSurfaceState layout;
    private CellBorders transform;
    private Value2 clip;
    private ElementScope result;
    public static int FirstIndex = 0;
    public static int SecondIndex = 1;


    /// <summary>
    /// Base state is read first. Each attribute is fetched by a fixed index and converted with the
    /// matching Get call, and the color is resolved against GetColorContext(). Style, format key,
    /// glyph key and borders come from dedicated ParseContext methods.
    /// </summary>
    public override void ReadIdentity(ParseContext parentTag) {
        base.ReadIdentity(parentTag);
        this.style = parentTag.GetStyleSpec();
        this.brush = parentTag.GetFormatKey();
        this.pen = parentTag.GetGlyphKey();
        this.font = parentTag.GetAttribute(3).GetBlock();
        this.width = parentTag.GetAttribute(4).GetInt32();
        this.secondaryFont = parentTag.GetAttribute(15).GetBlock();
        this.character = parentTag.GetAttribute(69).GetChar();
        this.color = parentTag.GetAttribute(72).GetColor(GetColorContext());
        this.size = parentTag.GetAttribute(88).GetInt32();
        this.leftMargin = parentTag.GetAttribute(132).GetNode();
        this.rightMargin = parentTag.GetAttribute(133).GetNode();
        this.bounds = parentTag.GetAttribute(141);
        this.layout = parentTag.GetAttribute(144).GetSurfaceState();
        this.transform = parentTag.GetBorders();
        this.clip = parentTag.GetAttribute(265);
    }

    /// <summary>
    /// Runs the base registration before adding this node to the owner document's registry.
    /// </summary>
    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        this.GetOwnerDocument().RegisterField(this);
    }

    /// <summary>
    /// A message is forwarded only when scope equals one fixed decoded string; any other scope is
    /// dropped silently.
    /// </summary>
    internal override void Report(IViewportInfo what, string scope, string name)
    {
        if (StringDecoder2.GetString(1580666737) == scope) {
            this.ReportMessage(what, scope, name);
        }
    }

    public override CharCursor CreateCursor()
    {
        return new CharacterReader(this);
    }

    public StyleSpec GetStyle()
    {
        return this.style;
    }

    public CellFormatKey GetBrush()
    {
        return this.brush;
    }

    public GlyphKey GetPen()
    {
        return this.pen;
    }

    public char GetCharacter()
    {
        return this.character;
    }

    public System.Drawing.Color GetColor()
    {
        return this.color;
    }

    public BlockValue GetFont()
    {
        return this.font;
    }

    public int GetWidth()
    {
        return this.width;
    }

    public BlockValue GetSecondaryFont()
    {
        return this.secondaryFont;
    }

    public int GetSize()
    {
        return this.size;
    }

    public Value2 GetBounds()
    {
        return this.bounds;
    }

    public DualSurfaceState GetLayout()
    {
        return this.layout;
    }

    public CellBorders GetTransform()
    {
        return this.transform;
    }

    public Value2 GetClip()
    {
        return this.clip;
    }

    public Node6 GetLeftMargin()
    {
        return this.leftMargin;
    }

    public Node6 GetRightMargin()
    {
        return this.rightMargin;
    }

    /// <summary>
    /// Stores the scope in result for GetResult instead of passing it to the base implementation.
    /// </summary>
    public override void SetParent(ElementScope value)
    {
        this.result = value;
    }

    public ElementScope GetResult()
    {
        return this.result;
    }

    public override string GetGroupName()
    {
        return StringDecoder2.GetString(1580693753);
    }

    public override int GetMaxLength()
    {
        return 10;
    }

    /// <summary>
    /// No index is ever treated as empty, whatever value is passed.
    /// </summary>
    public override bool IsEmpty(int index)
    {
        return false;
    }

    /// <summary>
    /// With a builder present, a fresh cursor over this cell is appended to it; with null, nothing
    /// happens. The stack is returned untouched either way.
    /// </summary>
    protected override Stack<TextSpanBuilder> CollectStack(Stack<TextSpanBuilder> fldStk, TextSpanBuilder fld)
    {
        if (fld != null) {
            fld.Append(this.CreateCursor(), this);
        }

        return fldStk;
    }

    /// <summary>
    /// One-shot cursor: hasCharacter starts true, the first PeekChar returns the owner's character
    /// and clears the flag, and any later PeekChar throws. Write changes the owner's stored
    /// character directly, so GetCharacter sees the new value.
    /// </summary>
    private sealed class CharacterReader : CharCursor {
        private CharacterCell owner;
        private bool hasCharacter = true;
        internal CharacterReader(CharacterCell param0)
        {
            owner = param0;
        }

        public override bool IsEmpty()
        {
            return this.hasCharacter;
        }

        public override char PeekChar()
        {
            if (this.hasCharacter) {
                this.hasCharacter = false;
                return this.owner.character;
            }
            else {
                throw new System.Exception(StringDecoder2.GetString(1579540800));
            }
        }

        public override void Rewind()
        {
            this.owner.ParentNode.RemoveChild(this.owner);
        }

        public override void Write(char character)
        {
            this.owner.character = character;
        }

        /// <summary>
        /// MemberwiseClone is shallow, so a clone shares the same owner but keeps its own copy of
        /// hasCharacter as it stood when cloned.
        /// </summary>
        public override object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
