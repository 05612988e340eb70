/*
 * Turns block layout nodes into scene elements. RenderElement reads a node's properties. When the
 * node names an element kind, createElement builds the matching element at a position derived from
 * values stored in thousandths, adds it to the container, and records it in _next and its kind in
 * _tableCellAlign. Later nodes fill that pending element: child text becomes a tooltip, lines or
 * paragraph text, and a flag hides some kinds. Two kinds render their children in a nested
 * context. One kind collects text through OnText and EndBlock into _content. When an element is
 * finished, the pending state returns to FO_LEADER with no element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class FoBlockRenderer : BlockRendererBase
{
  /// <summary>
  /// Element most recently created and still open for filling by later nodes; null when nothing is
  /// pending.
  /// </summary>
  private SceneElement _next;
  /// <summary>
  /// True only while RenderElement renders the children of the text-collecting kind, which diverts
  /// OnText into _content.
  /// </summary>
  private bool _retrieveContent;
  private StringBuilder _content = new StringBuilder();
  /// <summary>
  /// Kind of the pending element; FO_LEADER stands for no pending element.
  /// </summary>
  private PropertyId _tableCellAlign = PropertyId.FO_LEADER;

  public FoBlockRenderer(ColorValue4 doc, List<ResizableBox> inheritanceChain, bool buildContentElements) : base(doc, inheritanceChain, buildContentElements) { }

  public override string GetName()
  {
    return StringTable5.Lookup(-843597649);
  }

  /// <summary>
  /// Coordinates are in thousandths, so an _x of 12000 with a MinWidthId offset of 500 gives X =
  /// 12.5. The two optional keys add to X and Y and default to 0.
  /// </summary>
  private PointF calculateElementPosition(GraphNode props)
  {
    float margLeft = 0, margTop = 0;

    if (props.HasKey(PropertyRegistry.MinWidthId))
      margLeft = (int)props.GetProperty(PropertyRegistry.MinWidthId) / 1000.0f;

    if (props.HasKey(PropertyRegistry.OffsetXId))
      margTop = (int)props.GetProperty(PropertyRegistry.OffsetXId) / 1000.0f;

    return new PointF(_x / 1000.0f + margLeft, _y.GetValue() / 1000.0f + margTop);
  }

  /// <summary>
  /// Both keys are read unconditionally and divided by 1000, so a width of 30000 becomes 30.
  /// </summary>
  private static SizeF calculateSize(GraphNode props)
  {
    return new SizeF((int)props.GetProperty(PropertyRegistry.WidthId) / 1000.0f,
        (int)props.GetProperty(PropertyRegistry.HeightId) / 1000.0f);
  }

  /// <summary>
  /// Returns null without a VyId key; otherwise builds a ConstantTable from the key, the IntegerId
  /// index and the key's minor value, and takes its font.
  /// </summary>
  private StyledFont getFont(GraphNode props)
  {
    if (props.HasKey(PropertyRegistry.VyId))
    {
      CacheKey3 key = (CacheKey3)props.GetProperty(PropertyRegistry.VyId);
      int index = (int)props.GetProperty(PropertyRegistry.IntegerId);

      ConstantTable table = ImageFactory.Create(key, index, key.GetMinor());
      StyledFont font = table.GetFont();

      return font;
    }

    return null;
  }

  /// <summary>
  /// Except for PR_ROLE and PR_RETRIEVE_CLASS_NAME, elements are centred on baselineY: a baselineY
  /// of 20 and a height of 8 put Y at 16. The id is recorded even when no element results.
  /// </summary>
  void createElement(PropertyId id, PointF p, SizeF s, StyledFont font, string text, float baselineY)
  {
    _tableCellAlign = id;

    if (id != PropertyId.PR_ROLE)
    {
      if (id != PropertyId.PR_RETRIEVE_CLASS_NAME)
        p = new PointF(p.X, baselineY - s.Height / 2.0f);
    }

    switch (id)
    {
      case PropertyId.FO_LEADER:
        {
          _next = null;
          break;
        }

      case PropertyId.PR_RETRIEVE_CLASS_NAME:
        {
          AnnotationElement rect = new AnnotationElement(p, text, s, false);
          rect.SetFont(font);
          _next = rect;
          break;
        }

      case PropertyId.PR_ROLE:
        {
          // A zero-height paragraph produces no element.
          if (s.Height != 0f)
          {
            TextElement3 parag = new TextElement3(p, text, s);
            parag.GetAttributes().Set(StringTable5.Lookup(-843826245), StringTable5.Lookup(-844750550));
            if (font != null)
              parag.SetFont(font);
            _next = parag;
          }
          else
            _next = null;
          break;
        }

      case PropertyId.PR_RETRIEVE_POSITION:
        {
          CheckboxState rect = new CheckboxState(p, text, 10f);
          _next = rect;
          break;
        }

      case PropertyId.PR_RICHNESS:
        {
          LabelShape richNessState = new LabelShape(p, text, new List<string>(), 0);
          richNessState.SetFont(font);
          richNessState.SetTextSize(s);
          _next = richNessState;
          break;
        }

      case PropertyId.PR_RETRIEVE_POSITION_WITHIN_TABLE:
        {
          VisitableNode2 rect = new VisitableNode2(p, text, 10f);
          _next = rect;
          break;
        }
      default:
        break;
    }

    // FO_LEADER and zero-height paragraphs leave _next null, so nothing is added for them.
    if (_next != null)
      GetContainer().AddChild(_next);
  }

  /// <summary>
  /// Concatenates text only from nodes implementing IAttributeWriter2, in order; an empty list
  /// gives an empty string.
  /// </summary>
  private static string makeString(List<GraphNodeBase> nodes)
  {
    IAttributeWriter2 xt = null;
    StringBuilder s = new StringBuilder();
    foreach (GraphNodeBase node in nodes)
    {
      xt = node as IAttributeWriter2;
      if (xt == null) continue;

      s.Append(xt.GetText());
    }
    return s.ToString();
  }

  /// <summary>
  /// True only when the writing-mode key exists and equals PR_MARGIN_LEFT; RenderElement uses it to
  /// set tab stops and to hide position elements.
  /// </summary>
  private static bool LangLeft(GraphNode props)
  {
    if (props.HasKey(PropertyRegistry.WritingModeId))
    {
      if ((PropertyId)props.GetProperty(PropertyRegistry.WritingModeId) == PropertyId.PR_MARGIN_LEFT)
        return true;
    }
    return false;
  }

  protected override void EndBlock(ActionResult2 aState)
  {
    // While collecting, each block end after some text marks a paragraph end on the pending
    // element and adds a newline to the buffer.
    if (_retrieveContent && _content.Length != 0)
    {
      (_next as AnnotationElement).AppendEndParagraph(true);
      _content.Append('\n');
    }

    base.EndBlock(aState);
  }

  protected override void OnText(IAttributeWriter2 node)
  {
    // While collecting, text goes to _content instead of normal rendering.
    if (_retrieveContent)
      _content.Append(node.GetText());
    else
      base.OnText(node);
  }

  protected override void RenderElement(GraphNode props)
  {
    PropertyId align;

    // The node's box in units, adjusted by a TransformMatrix2 whose margins come from the node's
    // depth. baselineY is the vertical midpoint used to centre new elements.
    RectangleF bBox = new RectangleF(_x / 1000.0f, _y.GetValue() / 1000.0f, props.GetWidth() / 1000.0f, props.GetHeight() / 1000.0f);
    TransformMatrix2 r = new TransformMatrix2();
    r.SetMargins(0, props.GetDepth() / 1000.0f);

    bBox = r.GetInner(bBox);

    float baselineY = bBox.Top + bBox.Height / 2.0f;
    // The debug string also acts as an identity: it is stored as hyperlink data on each new
    // element, and a node with the same string does not rebuild the element.
    String debugMessage = getDebugString(props);

    startConvDebugElementWork(debugMessage, bBox);

    try
    {
      if (props.HasKey(PropertyRegistry.ClassNameId))
      {
        int val = (int)props.GetProperty(PropertyRegistry.ClassNameId);

        if ((align = (PropertyId)val) == PropertyId.FO_LEADER)
        {
          _next = null;
          _tableCellAlign = PropertyId.FO_LEADER;
        }
        else if ((align != PropertyId.PR_RULE_THICKNESS) && (_next == null || _next.GetHyperlinkData() != debugMessage))
        {
          createElement(align, calculateElementPosition(props), calculateSize(props), getFont(props), getString(props), baselineY);
          if (_next != null)
            _next.SetHyperlinkData(debugMessage);
        }
      }

      // A SwitchToId of PR_MARGIN_LEFT feeds this node's child text into the pending element
      // according to its kind.
      if (props.HasKey(PropertyRegistry.SwitchToId))
      {
        if ((PropertyId)props.GetProperty(PropertyRegistry.SwitchToId) == PropertyId.PR_MARGIN_LEFT)
        {
          align = _tableCellAlign;

          switch (align)
          {
            case PropertyId.PR_RETRIEVE_POSITION_WITHIN_TABLE:
              if (_next is VisitableNode2 thispos)
              {
                thispos.SetTooltip(makeString(props.Children));
              }
              break;

            case PropertyId.PR_RICHNESS:
              var richness = _next as LabelShape;
              if (richness != null)
              {
                if (richness.GetLines() == null)
                  richness.SetLines(new List<string>());

                var s = makeString(props.Children);

                // Child text equal to the looked-up marker is stored as an empty line.
                if (StringTable5.Lookup(-843824054).Equals(s))
                  s = String.Empty;

                richness.GetLines().Add(s);

                // Marks the line just added as the tab stop, so adding a third line gives index 2.
                if (LangLeft(props))
                {
                  richness.SetTabStop(richness.GetLines().Count - 1);
                }
              }
              break;

            case PropertyId.PR_ROLE:
              var parag = _next as TextElement3;
              if (parag != null)
              {
                parag.SetText(makeString(props.Children));
              }
              break;
          }
        }
      }

      // The flag hides a pending element of either position kind.
      if (LangLeft(props))
      {
        align = _tableCellAlign;
        if (align == PropertyId.PR_RETRIEVE_POSITION_WITHIN_TABLE)
        {
          var thisposw = _next as VisitableNode2;
          if (thisposw != null)
          {
            thisposw.SetHidden(true);
          }
        }
        else
        {
          if (align == PropertyId.PR_RETRIEVE_POSITION)
          {
            var prevpos = _next as CheckboxState;
            if (prevpos != null)
            {
              prevpos.SetHidden(true);
            }
          }
        }
      }

      // These two kinds render their children into a context reset to the origin, with _y saved,
      // so children are placed relative to the element. The result is then added to the container
      // as a group.
      if ((props.HasKey(PropertyRegistry.ClassNameId)) && ((int)props.GetProperty(PropertyRegistry.ClassNameId) == (int)PropertyId.PR_RENDERAS || (int)props.GetProperty(PropertyRegistry.ClassNameId) == (int)PropertyId.PR_MARGIN_BOTTOM))
      {
        if (_next != null)
        {
          SaveContext();
          _y.Save();
          int x = _x;

          _x = 0;
          _y.SetValue(0);

          base.RenderElement(props);

          if (_next != null)
            _next.SetOwner(GetContainer());

          RestoreContext();
          _y.Restore();
          // _x resumes past the node, so a saved 5000 plus a width of 3000 gives 8000.
          _x = x + props.GetWidth();

          if (_next != null)
            GetContainer().AddGroup(_next.GetOwner());

          // Resetting the pending state stops later nodes from filling the finished element.
          _next = null;
          _tableCellAlign = PropertyId.FO_LEADER;

          return;
        }
      }

      if (props.HasKey(PropertyRegistry.ClassNameId) && (int)props.GetProperty(PropertyRegistry.ClassNameId) == (int)PropertyId.PR_TABLE_HEADER)
      {
        // Renders the children with their text diverted into _content, then hands that text to the
        // AnnotationElement as its paragraph.
        _retrieveContent = true;
        base.RenderElement(props);
        _retrieveContent = false;

        var link2 = _next as AnnotationElement;

        if (link2 != null)
        {
          link2.SetParagraphText(_content.ToString());
        }

        // Emptying the buffer keeps this text out of the next collected element.
        _content.Length = 0;

        _next = null;
        _tableCellAlign = PropertyId.FO_LEADER;
      }
      else
      {
        base.RenderElement(props);
      }
    }
    finally
    {
      // Closes the debug scope opened above even if rendering throws.
      endConvDebugElementWork();
    }
  }
}
