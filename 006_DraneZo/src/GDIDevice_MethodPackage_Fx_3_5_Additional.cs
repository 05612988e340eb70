/*
 * Collects standalone GDI+ drawing helpers, each plugged into its own base class or interface.
 * TextMeasurer2 sends text either through per-glyph advance widths from a font file or through a
 * styled font's size, and can build a run of spaces of a given width. ShapeOutline unions the
 * transformed paths of a node tree into a cached path for clip regions. RectangleTreePacker splits
 * positioned layout items into nested groups, recursing with alternating orientation and tidying
 * groups bottom-up. The rest formats SVG path segments, gunzips and decodes settings, runs
 * evaluation-stack steps and exposes SVG primitive attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

  /// <summary>
  /// Both directions are plain casts, so a round trip keeps the same numeric value.
  /// </summary>
  static class PixelFormatExtensions
  {
    /// <summary>
    /// Maps PixelFormat2 to native GDI PixelFormat.
    /// </summary>
    internal static PixelFormat ToPixelFormat(this PixelFormat2 format)
    {
      // PixelFormat2 and GDI PixelFormat values are the same
      return (PixelFormat)format;
    }

    /// <summary>
    /// Maps a native GDI PixelFormat to PixelFormat2.
    /// </summary>
    internal static PixelFormat2 FromPixelFormat(this PixelFormat format)
    {
      return (PixelFormat2)format;
    }
  }

  #region Helper Methods on GDI
  sealed class TextMeasurer2 : TextMeasurer5
  {
    /// <summary>
    /// Returns the same instance, not a new font.
    /// </summary>
    public Font CopyFont(Font font)
    {
      return font;
    }

    /// <summary>
    /// Metrics loaded from a font file are summed glyph by glyph. Any other source uses the styled
    /// font's own size, placed at the origin.
    /// </summary>
    internal RectangleF MeasureString(string sz, FontMetrics pTextBlockProperties)
    {
      if (pTextBlockProperties.IsFromFontFile())
        return MeasureTextRun(sz, pTextBlockProperties);

      SizeF szText = MeasureGlyphs(sz, pTextBlockProperties.GetSource());
      return new RectangleF(0, 0, szText.Width, szText.Height);
    }

    public SizeF MeasureSize(string sz, StyledFont font)
    {
      return MeasureGlyphs(sz, font);
    }

    /// <summary>
    /// The space count is the ceiling of w over the measured width. Example: w = 10 and a width of
    /// 4 give ceil(2.5) = 3 spaces. A zero or negative measured width gives 1, and w = 0 gives 0,
    /// which is raised to 1.
    /// </summary>
    public string CreateIndent(float w, FontMetrics block)
    {
      // compute how many characters of this text that is needed to fill up the given width
      RectangleF rc = this.MeasureString(StringTable5.Lookup(-844756260), block);
      float spaceWidth = rc.Width; // in world-space
      int divided = spaceWidth > 0 ? (int)System.Math.Ceiling(w / spaceWidth) : 1;

      if (0 == divided)
      {
        divided = 1;
      }


      // Add the empty space that is needed
      char[] chars = new char[divided];
      ArrayFillHelper.Fill(chars, 0, chars.Length, ' ');
      return new string(chars);
    }

    public SizeF MeasureGlyphs(string sz, StyledFont font)
    {
      return font.MeasureSize(sz);
    }

    /// <summary>
    /// Returns the approximate string size drawn with the font metrics
    /// </summary>
    /// <param name="sz"></param>
    /// <param name="block"></param>
    /// <returns></returns>
    public RectangleF MeasureTextRun(string sz, FontMetrics block)
    {
      float width = 0;

      // Only TrueType and bitmap fonts add width. Any other handle returns a zero-width rectangle
      // with the block's size as its height.
      TrueTypeFont tf = block.GetFontHandle() as TrueTypeFont;
      if (tf != null)
      {
        // The descriptor is built once per call from the font's raw data, then reused for every
        // character.
        FontFile3 fontFile = new FontFile3(FontFormat2.TTF, new ByteArraySource2(((FontHeader3)tf.GetHeader()).GetFontData()));
        IFontDescriptor content = ElementBase5.Create(fontFile);
        foreach (var ch in sz)
        {
          BlockWriter fifl = (BlockWriter)tf.GetGlyph(ch);
          if (fifl != null)
          {
            // Each glyph adds its advance width divided by units per em and scaled by the font
            // size. Characters with no glyph add nothing.
            width += (float)(content.GetFormat().GetAdvanceWidth(new Version2((uint)fifl.GetGlyphIndex())) / content.GetFormat().GetUnitsPerEm()) * block.GetSize();
          }
        }
      }
      else
      {
        BitmapFont bitmapFont = block.GetFontHandle() as BitmapFont;
        if (bitmapFont != null)
        {
          foreach (var ch in sz)
          {
            BitmapGlyph tifl = (BitmapGlyph)bitmapFont.GetGlyph(ch);
            if (tifl != null)
            {

              // Bitmap glyph widths are scaled by fixed factors. A space without a glyph instead
              // adds a quarter of the block's space width.
              width += (tifl.GetWidth() / 4) / 4.1666665f;

            }
            else if (ch == ' ')
            {
              width += block.GetSpaceWidth() / 4;
            }
          }
        }
      }

      return new RectangleF(0, 0, width, block.GetSize());


    }

  }
#endregion

  /// <summary>
  /// Caches the union of all child shapes in _fillArea, rebuilt only when it is null or _anyChanged
  /// is set. _accGp is a separate path returned by Path and is not the cached fill.
  /// </summary>
  sealed class ShapeOutline : ElementNode7 {

#region Private Fields
    /// <summary>
    /// The fill path 
    /// </summary>
    private GraphicsPath _fillArea;
    
    
    private FillRuleKind _fillRule;
    private bool _anyChanged = true;

    private GraphicsPath _accGp = new GraphicsPath();
    #endregion

#region Constructors
    
    public ShapeOutline()
    {
      
    }

#endregion

#region Transform

    /// <summary>
    /// Clones the node's path so that applying transforms leaves the node's own path unchanged.
    /// Transforms are applied in enumeration order. Child nodes are visited even when this node has
    /// no path.
    /// </summary>
    private void populatePath(ElementNode7 node, GraphicsPath target)
    {
      if (node != null && node.Path() != null)
      {
        // A GraphicsPath has a single fill mode, so the last node visited decides it: any rule
        // other than NonZero selects Alternate.
        target.FillMode = node.FillRule() != FillRuleKind.NonZero ? FillMode.Alternate : FillMode.Winding;
        GraphicsPath path = (GraphicsPath)node.Path().Clone();

        if (node.Transforms != null)
          foreach (KeyValuePair<object, Matrix> kvp in node.Transforms)
          {
            path.Transform(kvp.Value);
          }
        
        target.AddPath(path, false);
        // AddPath has already copied the points, so the clone can be disposed.
        path.Dispose();
      }
      foreach (ElementNode7 n in node.GetChildNodes())
        populatePath(n, target);
    }

#endregion

#region Region
    /// <summary>
    /// Computes Clip Region
    /// </summary>
    public Region BuildRegion(ElementNode7 root)
    {
      // The flag is cleared after a rebuild, so later calls reuse the cached path.
      if (_fillArea == null || _anyChanged)
      {
        _fillArea = new GraphicsPath();
        foreach (ElementNode7 l in GetChildNodes())
        {
          populatePath(l, _fillArea);
        }
        _anyChanged = false;
      }
  
      
      // A new Region is made on every call, and the caller owns and disposes it.
      return new Region(_fillArea);
    }

#endregion


    public override FillRuleKind FillRule()
    {
      return this._fillRule;
    }

    public override GraphicsPath Path()
    {
      return this._accGp;
    }
  }

  sealed class PathSegmentFormatter2 : TypedSerializerBase<SvgPathSegment>
  {
    public override string ConvertSegment(SvgPathSegment seg, FormatProvider provider)
    {
      // The format string and one argument come from the string table; the segment letter and four
      // coordinates follow, each formatted as a float.
      return string.Format(StringTable5.Lookup(-844913263), ',', StringTable5.Lookup(-844756260), seg.PathSegTypeAsLetter, ConverterRegistry.FormatValue<float>(seg.X1), ConverterRegistry.FormatValue<float>(seg.Y1), ConverterRegistry.FormatValue<float>(seg.X), ConverterRegistry.FormatValue<float>(seg.Y));
    }

  }

  /// <summary>
  /// Keeps only a name and a target action; Apply and Release do nothing.
  /// </summary>
  sealed class EmptyBinding : ResourceBase
  {
    public EmptyBinding(string name, ActionBase3 action)
    {
      Name = name;
      Target = action;
    }


    public override void Apply(ActionBase3 action)
    {
    }

    public override void Release()
    {
    }
  }

    /// <summary>
    /// Wraps SettingsHost for plain byte payloads, and TryDecodeAll first expands gzip data with
    /// the injected factory.
    /// </summary>
    sealed class PayloadDecoder : IDecoder
    {
      #region Private Fields
      private readonly ICompressionFactory vfcgz;
      private readonly SettingsHost vserializer;
      #endregion

      #region Constructors

      public PayloadDecoder(ICompressionFactory gzip)
      {
        this.vfcgz = gzip;
        this.vserializer = new SettingsHost();
      }

      #endregion
    
      #region IDecoder

      public bool TryDecode(byte[] body, out IRenderSettings breadCrumb)
      {
        var serializer = this.vserializer;
        // These locals hold the same references as the parameters, not copies.
        var bodyClone = body;
        return serializer.RestoreFromBytes(bodyClone, out breadCrumb);
      }

      public bool TryDecode(byte[] body, string context, out IRenderSettings breadCrumb)
      {
        var serializer = this.vserializer;
        var bodyClone = body;
        var contextClone = context;
        return serializer.RestoreFromBytes(bodyClone, contextClone, out breadCrumb);
      }
      #endregion
    
      public bool TryDecodeAll(byte[] body, out IRenderSettings breadCrumb)
      {
        bool res;
        using (var zipStream = new MemoryStream(body))
        {
          using (var pumpStream = new MemoryStream())
          {
            // The stream is decoded only when unzipping succeeds. On failure the out value is null
            // and the result is false.
            if (Gzip.UnGzipStream(this.vfcgz, zipStream, pumpStream))
            {
              res = this.TryDecode(pumpStream.ToArray(), out breadCrumb);
            }
            else
            {
              breadCrumb = null;
              res = false;
            }
          }
        }
        return res;
      }}

  

  [Serializable]
  sealed class ItemValidator : ProviderRegistry
  {
    
    public override string GetName()
    {
      return StringTable5.Lookup(-845030198);
    }

    public override bool Execute(EvalStack context)
    {
      // The item read is cast to DocumentItem, so an item of any other type throws
      // InvalidCastException.
      context.Push((DocumentItem)context.GetReader().ReadItem());

      return true;
    }

   
  }

    [Serializable]
    sealed class FrameArrayInitializer : BinaryRecord6
    { 
     
      #region Private Constructor
      private bool _cloneContent;

        /// <summary>
        /// _cloneContent is false in every new instance, so each construction sets the parameter
        /// types to ActionTypeBase.
        /// </summary>
        public FrameArrayInitializer()
            : base()
        {
            if (!_cloneContent)
            {
                cloneContent();
                _cloneContent = true;
            }
        }

        #endregion

        private void cloneContent()
        {
            _parameterTypes = new[] { typeof(ActionTypeBase) };
        }

      public override string GetTypeName()
      {
        return StringTable5.Lookup(-845034500);
      }

      /// <summary>
      /// Reads the count from the stack and gives the template entry at BaseOffset five new
      /// parallel arrays of that length, replacing any earlier arrays. A negative count throws
      /// OverflowException.
      /// </summary>
      public override bool ThrowUnsupported(EvalStack args)
      {
        int cnt = args.PeekAsIntValue().GetValue();

        GlyphInfo3 entry = Template.Entries[BaseOffset];
        entry.Offsets = new int[cnt];
        entry.Lengths = new int[cnt];
        entry.Starts = new int[cnt];
        entry.Ends = new int[cnt];
        entry.Values = new object[cnt];

        return true;
      }
      
    }

  sealed class RectangleTreePacker
  {
    private PageLayout2 layout;

    internal RectangleTreePacker()
    {
      layout = new PageLayout2();
    }

    /// <summary>
    /// A null source gives null. Otherwise all elements are partitioned into a horizontal root
    /// group, which is compacted and then tidied bottom-up by ProcessChildren.
    /// </summary>
    internal GroupLayout Build(PageLayout2 source)
    {
      if (source == null)
      {
        return null;
      }

      layout = source;
      GroupLayout root = new GroupLayout(false);
      Partition(root, layout.CollectElements(Orientation2.None, false), false);
      root.Compact();
      ProcessChildren(root);
      return root;
    }

    /// <summary>
    /// With tree packing turned off, every item is added flat. Otherwise each item either joins
    /// this group directly or starts a child group of the opposite orientation built from its
    /// neighbours.
    /// </summary>
    internal void Partition(GroupLayout group, ElementCollection4 items, bool vertical)
    {
      if (items == null)
      {
        return;
      }

      GroupLayout child;
      if (!AppContext.GetCurrent().GetOptions().UseTreePacking())
      {
        foreach (PositionedItem item in items)
        {
          group.AddElement(item.GetItem());
        }
        return;
      }

      foreach (PositionedItem item in items)
      {
        child = null;
        ElementCollection4 neighbours = ChooseNode(item, items, vertical);
        // A closed contour marker is never split into a subgroup, even when it has neighbours.
        if (neighbours.IsEmpty() || item.GetItem() is ContourMarker && ((ContourMarker)item.GetItem()).IsClosed())
        {
          group.AddElement(item.GetItem());
          item.MarkUsed();
        }
        else
        {
          child = new GroupLayout(!vertical);
          Partition(child, neighbours, !vertical);
          group.AddElement(child);
        }

        // After its neighbours are placed, an unflagged item also joins the subgroup it opened.
        if (!item.GetItem().IsFlagged() && child != null)
        {
          child.AddElement(item.GetItem());
          item.MarkUsed();
        }
      }
    }

    /// <summary>
    /// Nested groups are processed before their parent, so each parent collects children that are
    /// already tidied.
    /// </summary>
    internal void ProcessChildren(GroupLayout group)
    {
      if (group == null)
      {
        return;
      }

      foreach (PositionedItem item in group)
      {
        if (item.GetItem() is GroupLayout)
        {
          ProcessChildren((GroupLayout)item.GetItem());
        }
      }

      CollectNodes(group);
    }

    internal void CollectNodes(GroupLayout group)
    {
      if (group == null)
      {
        return;
      }

      // The items are snapshotted before Compact and written back afterwards with SetElements, so
      // that order must be kept.
      List<LayoutItem3> elements = new List<LayoutItem3>();
      foreach (PositionedItem item in group)
      {
        elements.Add(item.GetItem());
        item.MarkUsed();
      }

      group.Compact();
      group.SetElements(elements);
    }

    /// <summary>
    /// Vertical splits and empty results return at once. Horizontal results grow to every item
    /// inside the union of their bounds and the item's bounds, and a growth is kept only while it
    /// adds items but stays below all items. Example: with 5 items, growing from 2 to 3 is kept,
    /// and a later 5 stops the loop.
    /// </summary>
    internal ElementCollection4 ChooseNode(PositionedItem item, ElementCollection4 items, bool vertical)
    {
      ElementCollection4 result = SplitNode(item, items, vertical);
      if (vertical || result.IsEmpty())
      {
        return result;
      }

      bool grown;
      do
      {
        grown = false;
        RectangleF bounds = result.GetBounds();
        bounds = RectangleF.Union(bounds, item.GetItem().GetBounds2());
        ElementCollection4 candidates = layout.SelectWithin(bounds);
        if (candidates == null)
        {
          break;
        }

        candidates.IntersectWith(items);
        if (result.Count() < candidates.Count() && candidates.Count() < items.Count())
        {
          grown = true;
          result = candidates;
        }
      } while (grown);

      return result;
    }

    /// <summary>
    /// Both directions are searched on the axis opposite to vertical, and the results are
    /// concatenated.
    /// </summary>
    internal ElementCollection4 SplitNode(PositionedItem item, ElementCollection4 items, bool vertical)
    {
      ElementCollection4 result = new ElementCollection4();
      for (int direction = 0; direction < 2; direction++)
      {
        result.AddRange(SplitNode(item, items, !vertical, direction));
      }

      return result;
    }

    /// <summary>
    /// Direction 0 sorts ascending top-to-bottom or left-to-right, and direction 1 sorts descending
    /// in the reverse orientation. Fewer than two items are left unsorted.
    /// </summary>
    internal void ApplyDirection(ElementCollection4 items, bool vertical, int direction)
    {
      if (items == null || items.Count() < 2)
      {
        return;
      }

      bool ascending = direction == 0;
      Orientation2 orientation;
      if (vertical)
      {
        orientation = direction == 0 ? Orientation2.TopToBottom : Orientation2.BottomToTop;
      }
      else
      {
        orientation = direction == 0 ? Orientation2.LeftToRight : Orientation2.RightToLeft;
      }

      items.Sort(orientation, ascending);
    }

    internal ElementCollection4 SplitNode(PositionedItem item, ElementCollection4 items, bool vertical, int direction)
    {
      if (items == null || item == null)
      {
        return null;
      }

      ElementCollection4 result;
      // Vertical searches span the full layout width. Horizontal searches use the distance from
      // the item's bottom or top edge to the bottom of all items.
      if (vertical)
      {
        if (direction == 0)
        {
          result = layout.FindNeighborsAhead(item, 0f, layout.GetBounds2().Width);
        }
        else
        {
          result = layout.FindNeighborsBehind(item, 0f, layout.GetBounds2().Width);
        }
      }
      else
      {
        RectangleF bounds = items.GetBounds();
        if (direction == 0)
        {
          result = layout.CollectRowBehind(item, Math.Abs(bounds.Bottom - item.GetItem().GetBounds2().Bottom), 0f);
        }
        else
        {
          result = layout.CollectRowAhead(item, Math.Abs(item.GetItem().GetBounds2().Top - bounds.Bottom), 0f);
        }
      }

      // Keeps only candidates that share the item's extent on the other axis, limits them to the
      // given items, and sorts them.
      result.ReplaceWith(SelectNonOverlapping(item, vertical, result));
      result.IntersectWith(items);
      if (!result.IsEmpty())
      {
        ApplyDirection(result, vertical, direction);
      }

      return result;
    }

    /// <summary>
    /// Keeps candidates that are not disjoint from the item: horizontally when vertical is true,
    /// vertically otherwise. A null collection gives null.
    /// </summary>
    internal static ElementCollection4 SelectNonOverlapping(PositionedItem item, bool vertical, ElementCollection4 items)
    {
      if (items == null)
      {
        return null;
      }

      ElementCollection4 result = new ElementCollection4();
      foreach (PositionedItem candidate in items)
      {
        bool overlaps;
        if (vertical)
        {
          overlaps = !TextBlockGeometry.IsHorizontallyDisjoint(candidate.GetItem(), item.GetItem());
        }
        else
        {
          overlaps = !TextBlockGeometry.IsVerticallyDisjoint(candidate.GetItem(), item.GetItem());
        }

        if (overlaps)
        {
          result.Add(candidate);
        }
      }

      return result;
    }
  }

  /// <summary>
  /// Each attribute wrapper is created in the constructor and bound to this element under a name
  /// from the string table. The getters return the wrapper's current animated value.
  /// </summary>
  [ComVisible(true)]
  [Scriptable]
  [DomName("SVGFEComponentTransferElement")]
  [Priority(PriorityLevel.Standard)]
  sealed class SvgFeComponentTransferElement : SvgElement, ISvgPrimitiveAttributes
  {
    private readonly AnimatedLength2 x;
    private readonly AnimatedLength2 y;
    private readonly AnimatedLength2 width;
    private readonly AnimatedLength2 height;
    private readonly AttributeValue3 result;
    private readonly AttributeValue3 in1;

    internal SvgFeComponentTransferElement(ElementContext2 context, DocumentContext document)
      : base(context, document)
    {
      x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
      y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
      width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
      height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
      result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
      in1 = new AttributeValue3(this, StringTable5.Lookup(-844740166));
    }

    public LengthValue4 X
    {
      get { return x.GetValue(); }
    }

    public LengthValue4 Y
    {
      get { return y.GetValue(); }
    }

    public LengthValue4 Width
    {
      get { return width.GetValue(); }
    }

    public LengthValue4 Height
    {
      get { return height.GetValue(); }
    }

    public AnimatedString Result
    {
      get { return result.GetValue(); }
    }

    [DomName("in1")]
    public AnimatedString In1
    {
      get { return in1.GetValue(); }
    }
  }

  /// <summary>
  /// Creates its animated value from a value and a converter. Setting the base value writes BaseVal
  /// on the current animated value.
  /// </summary>
  sealed class FloatAnimatedBinding : AnimatedPropertyBase<AnimatedLength3, float>
  {
    protected override AnimatedLength3 CreateAnimatedValue(float value, Func<float, float> converter)
    {
      return new AnimatedLength3(value, converter);
    }

    protected override void SetBaseValue(float value)
    {
      GetValue().BaseVal = value;
    }
  }
