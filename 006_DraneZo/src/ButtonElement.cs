/// <summary>
/// Reads its settings from a ChainedScope into fields at fixed lookup keys, hands them back
/// unchanged through getters, and presents its single stored character as a one-item character
/// sequence. The nested enumerator yields that character once, then throws, and writing through it
/// replaces the owner's character. When children are pushed, the element appends this sequence,
/// together with itself, to the builder and leaves the stack untouched. Attach registers the
/// element with the object returned by an inherited call, and HandleMessage acts on just one
/// message name.
/// </summary>
internal sealed class ButtonElement : ElementBase4, ILayoutBox
{
  private SymbolStyle style;
  private TableLayoutState layout;
  private GlyphKey frame;
  private CellBox leftBorder;
  private int leftWidth;
  private CellBox rightBorder;
  private char glyph;
  private System.Drawing.Color foreColor;
  private int rowIndex;
  private CompositeNode upperBounds;
  private CompositeNode lowerBounds;
  private IBlendResult offsetX;
  private FrameResult brush;
  private ColorFlags pen;
  private IBlendResult offsetY;
  public static int StateIdle = 0;
  public static int StateActive = 1;
  private ContainerRef parentReference;
  
  public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
  {
    base.__n19edaee0f04be08430b5e527(scope);
    // Each field comes from a fixed scope key, and the getters below return these values as
    // stored, so changing a key changes what every caller of the matching getter sees.
    style = scope.GetIcw();
    layout = scope.GetEpa();
    frame = scope.GetNzi();
    leftBorder = scope.Lookup(3).__nc8564fb7cf7f676737687b1b();
    leftWidth = scope.Lookup(4).__n840e4bc5f268a8b62d3903bc();
    rightBorder = scope.Lookup(15).__nc8564fb7cf7f676737687b1b();
    glyph = scope.Lookup(69).__nec61ebe24d46070bf6b64092();
    // Unlike the other entries, the colour is converted with the result of bpcf() passed in.
    foreColor = scope.Lookup(72).__n44e58229dea40fcdc4310d0b(bpcf());
    rowIndex = scope.Lookup(88).__n840e4bc5f268a8b62d3903bc();
    upperBounds = scope.Lookup(132).__n22b1cde93a2d638d9b0092a3();
    lowerBounds = scope.Lookup(133).__n22b1cde93a2d638d9b0092a3();
    // Both offsets are kept as the raw scope entries, with no conversion call.
    offsetX = scope.Lookup(141);
    brush = scope.Lookup(144).__n656b461799f83e89c8a90cbd();
    pen = scope.GetJme();
    offsetY = scope.Lookup(265);
  }
  
  internal override void Attach()
  {
    base.Attach();
    __nbb918e2ebcfd71d98d6247f4().__n5d6e5694b69d851d7a3baef4(this);
  }
  
  internal override void HandleMessage(IRange range, string name, string value)
  {
    // A message with any other name is ignored without error.
    if (StringTable5.Lookup(-844714396).Equals(name))
    {
      bpcn(range, name, value);
    }
  }
  
  public override CharacterBase __n72da114d0fcea264b4ca03b6()
  {
    // Every call builds a new enumerator, so the one-shot read state starts fresh each time.
    return new ButtonElement.GlyphEnumerator(this);
  }
  
  public SymbolStyle GetStyle()
  {
    return style;
  }
  
  public TableLayoutState GetLayout()
  {
    return layout;
  }
  
  public GlyphKey GetFrame()
  {
    return frame;
  }
  
  public char GetGlyph()
  {
    return glyph;
  }
  
  public System.Drawing.Color GetForeColor()
  {
    return foreColor;
  }
  
  public CellBox GetLeftBorder()
  {
    return leftBorder;
  }
  
  public int GetLeftWidth()
  {
    return leftWidth;
  }
  
  public CellBox GetRightBorder()
  {
    return rightBorder;
  }
  
  public int GetRowIndex()
  {
    return rowIndex;
  }
  
  public IBlendResult GetOffsetX()
  {
    return offsetX;
  }
  
  public FrameResult GetBrush()
  {
    return brush;
  }
  
  public ColorFlags GetPen()
  {
    return pen;
  }
  
  public IBlendResult GetOffsetY()
  {
    return offsetY;
  }
  
  public CompositeNode GetUpperBounds()
  {
    return upperBounds;
  }
  
  public CompositeNode GetLowerBounds()
  {
    return lowerBounds;
  }
  
  public override void __n2c0c094760400adda613d6f2(ContainerRef reference)
  {
    parentReference = reference;
  }
  
  public ContainerRef GetParentReference()
  {
    return parentReference;
  }
  
  public override string GetLabel()
  {
    return StringTable5.Lookup(-844702392);
  }
  
  public override int GetLimit()
  {
    return 10;
  }
  
  public override bool __n06cf58660fbe049287beae2d(int index)
  {
    // Returns false for every index.
    return false;
  }
  
  protected override System.Collections.Generic.Stack<TextRunBuilder> PushChildren(System.Collections.Generic.Stack<TextRunBuilder> stack, TextRunBuilder builder)
  {
    // With a null builder nothing is appended, and in either case the stack is returned exactly as
    // passed in.
    if (builder != null)
    {
      builder.AppendText(this.__n72da114d0fcea264b4ca03b6(), this);
    }
    return stack;
  }
  private sealed class GlyphEnumerator : CharacterBase
  {
    private ButtonElement owner;
    /// <summary>
    /// Starts true so that the first read succeeds.
    /// </summary>
    private bool hasNext = true;
    
    internal GlyphEnumerator(ButtonElement owner)
    {
      this.owner = owner;
    }
    
    public override bool HasValue()
    {
      return hasNext;
    }
    
    public override char __n83a1e4b6affa503f2a5880fa()
    {
      if (hasNext)
      {
        // The flag is cleared before returning, so a second read falls through to the exception.
        hasNext = false;
        return owner.glyph;
      }
      throw new System.Exception(StringTable5.Lookup(-843834017));
    }
    
    public override void Clear()
    {
      // Passes the owner to owner.bpca and does not reset hasNext.
      owner.bpca.__ncd86f1a250f0df36612ee6c8(owner);
    }
    
    public override void WriteChar(char value)
    {
      // The read above takes owner.glyph when it is called, so a write before the first read
      // changes the character it yields.
      owner.glyph = value;
    }
    
    public override object Clone()
    {
      // The shallow copy shares the owner and copies hasNext, so a clone of a spent enumerator is
      // also spent.
      return this.MemberwiseClone();
    }
  }
}
