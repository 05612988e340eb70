/*
 * Builds a tree of MarkupNode scopes from push, text and pop calls, then answers typed lookups
 * against that tree. PushScope makes a new node current and stacks it, SetRawText stores text on
 * it, and PopScope attaches the finished node to its parent. A node that carries a value is first
 * turned into a Node5 and stored as a named attribute, or kept as the result when it is the root.
 * Every TryGet lookup resolves names against the active ContextScope3 node when one exists, and
 * against the current node otherwise. Compound readers open a ContextScope3 on a named child so
 * that their nested reads resolve inside that child.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal sealed class ScopedValueReader : ItemSource, IDisposable
{
  /// <summary>
  /// Node being built between PushScope and PopScope. Lookups also fall back to it when no
  /// ContextScope3 is active.
  /// </summary>
  private MarkupNode current;
  /// <summary>
  /// Set only when a scope holding a value is popped with no parent left on the stack.
  /// </summary>
  private Node5 result;
  /// <summary>
  /// Open scopes, innermost on top. PopScope reads the new top as the parent, so every PushScope
  /// needs a matching PopScope.
  /// </summary>
  private readonly Stack<MarkupNode> scopes = new Stack<MarkupNode>();
  /// <summary>
  /// Fonts already built by TryGetFont, keyed by GetFontKey, which is further mixed with the
  /// encoding for embedded fonts.
  /// </summary>
  private readonly Dictionary<int, TextFont> fontCache = new Dictionary<int, TextFont>();

  /// <summary>
  /// Figure codecs already loaded by LoadResourceEntries, keyed by GetVersion(). Later entries with
  /// the same version reuse the cached instance.
  /// </summary>
  private Dictionary<int, PathDataCodec> figureCache = new System.Collections.Generic.Dictionary<int, PathDataCodec>();

  public void PushScope(string name, NamedRegistry registry, HttpMessageHandler handler)
  {
    // The handler variant passes the handler to the node as well. Both overloads replace current,
    // so text set afterwards goes to this new node.
    current = new MarkupNode(name, handler, registry);
    scopes.Push(current);
  }

  public void PushScope(string name, NamedRegistry registry)
  {
    current = new MarkupNode(name, registry);
    scopes.Push(current);
  }

  /// <summary>
  /// Closes the innermost scope. A valued node becomes a Node5 attribute on its parent, or the
  /// result at the root. A node without a value is added to its parent as a child node, and is
  /// dropped if it is the root.
  /// </summary>
  public void PopScope()
  {
    MarkupNode parent;
    // The popped node is assumed to be current. The parent is read only after the pop, so it is
    // the next node down, or null at the root.
    scopes.Pop();
    if ((scopes.Count != 0))
    {
      parent = scopes.Peek();
    }
    else
    {
      parent = null;
    }

    if (current.HasValue())
    {
      // BuildMessage receives this reader, so building the value can itself call the lookups
      // below.
      Node5 value = current.GetValue().BuildMessage(this);
      // Attributes gathered on this node are copied in only when the built value is a
      // CompositeNode4. Other value types ignore them.
      if (current.HasAttributes())
      {
        CompositeNode4 composite = value as CompositeNode4;
        if ((composite != null))
        {
          foreach (Node5 attribute in current.GetAttributeValues())
          {
            composite.AddChild(attribute);
          }
        }
      }

      if ((parent != null))
      {
        parent.AddAttribute(current.GetName(), value);
      }
      else
      {
        result = value;
      }
    }
    else if ((parent != null))
    {
      parent.AddChild(current);
    }

    // Moves back out to the parent, so later SetRawText and lookups target the enclosing scope.
    current = parent;
  }

  public void SetRawText(string text)
  {
    // Text arriving after the root scope has been popped has no node to go to, and is ignored.
    if ((current != null))
    {
      current.SetText(text);
    }
  }

  public Node5 GetResult()
  {
    return result;
  }

  /// <summary>
  /// Parses with the reader's Culture. Malformed text is not turned into a false result here,
  /// because float.Parse throws on it. The int and double variants work the same way.
  /// </summary>
  public bool TryGetFloat(string name, out float value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      value = float.Parse(text, Culture);
      return true;
    }

    value = 0;
    return false;
  }

  public bool TryGetDouble(string name, out double value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      value = double.Parse(text, Culture);
      return true;
    }

    value = 0;
    return false;
  }

  public bool TryGetInt(string name, out int value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      value = int.Parse(text, Culture);
      return true;
    }

    value = 0;
    return false;
  }

  public bool TryGetBool(string name, out bool value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      // bool.Parse accepts only "True" or "False", ignoring case and surrounding white space.
      value = bool.Parse(text);
      return true;
    }

    value = false;
    return false;
  }

  /// <summary>
  /// Uses ref so that the caller's preset value survives when the name is missing. A value that is
  /// present but cannot be parsed resets it to default(TEnum) and returns false. Enum.Parse is
  /// case-sensitive and also accepts numeric strings.
  /// </summary>
  public bool TryGetEnum<TEnum>(string name, ref TEnum value) where TEnum : struct
  {
    string text;
    if (TryGetText(name, out text))
    {
      try
      {
        value = (TEnum)(Enum.Parse(typeof(TEnum), text));
        return true;
      }
      catch
      {
        value = default(TEnum);
        return false;
      }
    }

    return false;
  }

  public bool TryGetFloatArray(string name, out float[] value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      // Splits on single spaces. For example, "1.5 2 3" yields {1.5, 2, 3}.
      string[] parts = text.Split(' ');
      value = new float[parts.Length];
      for (int index = 0; index < parts.Length; index++)
      {
        value[index] = float.Parse(parts[index], Culture);
      }

      return true;
    }

    value = null;
    return false;
  }

  public bool TryGetAffineMatrix(string name, out TransformMatrix4 value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      // Expects at least six space-separated floats, passed in order. For example, "1 0 0 1 10 20"
      // gives arguments (1, 0, 0, 1, 10, 20). Any parts after the sixth are ignored.
      string[] parts = text.Split(' ');
      value = new TransformMatrix4(float.Parse(parts[0], Culture), float.Parse(parts[1], Culture), float.Parse(parts[2], Culture), float.Parse(parts[3], Culture), float.Parse(parts[4], Culture), float.Parse(parts[5], Culture));
      return true;
    }

    value = null;
    return false;
  }

  public bool TryGetHexColor(string name, out ColorValue9 value)
  {
    string text;
    if (TryGetText(name, out text))
    {
      // The first character of the text is skipped, so the hex digits must start at index 1.
      int argb = ValueConverter5.ParseHexInt(text.Substring(1));
      value = new ColorValue9(argb);
      return true;
    }

    value = null;
    return false;
  }

  /// <summary>
  /// The basic lookup that every typed getter builds on.
  /// </summary>
  public bool TryGetText(string name, out string value)
  {
    // With no ambient scope, the current node's provider is asked directly.
    if ((ContextScope3.GetCurrent() == null))
    {
      if (current.GetProvider().Contains(name))
      {
        value = current.GetProvider().GetValueText(name);
        return true;
      }
    }
    else
    {
      MarkupNode scope = ContextScope3.GetCurrent().GetContext();
      // Inside a ContextScope3, the ambient node answers only when its provider is enabled. A null
      // resolution counts as not found.
      if (scope.IsProviderEnabled())
      {
        value = scope.Resolve(name);
        return (value != null);
      }
    }

    value = null;
    return false;
  }

  public bool TryGetScopeValue(string name, out string value)
  {
    MarkupNode scope;
    bool found = TryGetScope(name, out scope);
    if (found)
    {
      string text = scope.GetText();
      // A scope that exists but has no text reports an empty string, not failure.
      value = ((text != null) ? text : string.Empty);
      return true;
    }

    value = null;
    return false;
  }

  public string GetCurrentValue()
  {
    // Requires an active ContextScope3, because it does not fall back to the current node.
    return ContextScope3.GetCurrent().GetContext().GetText();
  }

  public bool TryGetScopedPoint(string name, out System.Drawing.PointF value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      // While this block runs, the X and Y reads resolve inside the named child instead of the
      // outer scope.
      using (new ContextScope3(scope))
      {
        return TryGetPoint(out value);
      }
    }

    value = System.Drawing.Point.Empty;
    return false;
  }

  public bool TryGetScopedSize(string name, out System.Drawing.SizeF value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        return TryGetSize(out value);
      }
    }

    value = System.Drawing.SizeF.Empty;
    return false;
  }

  public bool TryGetPoint(out System.Drawing.PointF value)
  {
    float x;
    float y;
    // Both coordinates are required. A missing Y gives PointF.Empty, even when X was found.
    if ((TryGetFloat(@"X", out x) && TryGetFloat(@"Y", out y)))
    {
      value = new System.Drawing.PointF(x, y);
      return true;
    }

    value = System.Drawing.PointF.Empty;
    return false;
  }

  public bool TryGetSize(out System.Drawing.SizeF value)
  {
    float width;
    float height;
    if ((TryGetFloat(@"Width", out width) && TryGetFloat(@"Height", out height)))
    {
      value = new System.Drawing.SizeF(width, height);
      return true;
    }

    value = System.Drawing.SizeF.Empty;
    return false;
  }

  public bool TryGetScopedRectangle(string name, out System.Drawing.RectangleF value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        float x;
        float y;
        float width;
        float height;
        // All four fields must be present in the named child. Any one missing gives
        // RectangleF.Empty and false.
        if (((TryGetFloat(@"X", out x) && TryGetFloat(@"Y", out y)) && TryGetFloat("Width", out width)) && TryGetFloat("Height", out height))
        {
          value = new System.Drawing.RectangleF(x, y, width, height);
          return true;
        }
      }
    }

    value = System.Drawing.RectangleF.Empty;
    return false;
  }

  /// <summary>
  /// Requires a Rect child and a Target enum inside the named scope. It then prefers a Page number,
  /// falls back to a Dest text, and otherwise keeps only the target kind.
  /// </summary>
  public bool TryGetFillSpec(string name, out ElementKey value)
  {
    value = null;
    System.Drawing.RectangleF rect;
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        // The Rect lookup runs inside the named scope, so it is a grandchild of the outer scope.
        if (!TryGetScopedRectangle(@"Rect", out rect))
        {
          return false;
        }

        PageJumpKind kind = default(PageJumpKind);
        if (TryGetEnum<PageJumpKind>(@"Target", ref kind))
        {
          int page;
          if (TryGetInt(@"Page", out page))
          {
            value = new ElementKey(rect, page);
            return true;
          }
          else
          {
            string destination;
            if (TryGetText("Dest", out destination))
            {
              value = new ElementKey(rect, destination);
              return true;
            }
            else
            {
              value = new ElementKey(rect, kind);
              return true;
            }
          }
        }
      }
    }

    return false;
  }

  public bool TryGetLayerSpec(string name, out MultiLineLabel value)
  {
    MarkupNode scope;
    value = null;
    if (!TryGetScope(name, out scope))
    {
      return false;
    }

    using (new ContextScope3(scope))
    {
      System.Drawing.PointF location;
      string parent;
      List<string> kids;
      List<string> types;
      int kid;
      // All five entries are required, and the && chain stops at the first one that is missing. L
      // is itself a child scope holding X and Y.
      if (TryGetScopedPoint("L", out location) && TryGetText("Parent", out parent) && TryGetStringList("Kids", out kids) && TryGetStringList("TypeList", out types) && TryGetInt("Kid", out kid))
      {
        value = new MultiLineLabel(location, parent, kids, types, kid);
        return true;
      }

      return false;
    }
  }

  public bool TryGetInsets(string name, out CropMargins value)
  {
    value = null;
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        double first;
        double second;
        double third;
        double fourth;
        // The four doubles are read from children named "0" to "3" and are passed to the
        // constructor in that order.
        if (TryGetDouble("0", out first) && TryGetDouble("1", out second) && TryGetDouble("2", out third) && TryGetDouble("3", out fourth))
        {
          value = new CropMargins(first, second, third, fourth);
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    return false;
  }

  public bool TryGetColorPair(string name, out ColorRange value)
  {
    MarkupNode scope;
    value = null;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        ColorValue9 fill;
        ColorValue9 stroke;
        if (TryGetHexColor("Fill", out fill) && TryGetHexColor("Stroke", out stroke))
        {
          // The constructor receives stroke before fill, the opposite of the read order.
          value = new ColorRange(stroke, fill);
          return true;
        }
      }
    }

    return false;
  }

  public bool TryGetNodeContent(string name, out GraphicsPath2 value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      // A found scope returns true even when its first attribute is not a GraphicsPath2 and the
      // cast gives null.
      value = scope.GetFirstAttributeValue() as GraphicsPath2;
      return true;
    }

    Node5 node;
    // Without a child scope of that name, an attribute of the same name on the current node is
    // tried.
    if (TryGetValue(name, out node))
    {
      value = node as GraphicsPath2;
      return true;
    }

    value = null;
    return false;
  }

  /// <summary>
  /// Once the named scope exists, the result is always true. The pen starts transparent and takes
  /// only the properties that are present.
  /// </summary>
  public bool TryGetPenSpec(string name, out StrokeStyle5 value)
  {
    value = null;
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        value = new StrokeStyle5(ColorValue9.Transparent);

        BorderStyle3 modifier = default(BorderStyle3);
        // The key LineJoin feeds Modifier, while the key Join further down sets the actual
        // LineJoin.
        if (TryGetEnum("LineJoin", ref modifier))
        {
          value.Modifier(modifier);
        }

        float[] compoundArray;
        // DashArray values go to CompoundArray, and DashPhase goes to DashOffset below.
        if (TryGetFloatArray("DashArray", out compoundArray))
        {
          value.CompoundArray(compoundArray);
        }

        DashCap dashCap = DashCap.Flat;
        if (TryGetEnum("DashCap", ref dashCap))
        {
          value.DashCap(dashCap);
        }

        float dashOffset;
        if (TryGetFloat("DashPhase", out dashOffset))
        {
          value.DashOffset(dashOffset);
        }

        float[] dashPattern;
        if (TryGetFloatArray("DashPattern", out dashPattern))
        {
          value.DashPattern(dashPattern);
        }

        DashStyle dashStyle = DashStyle.Solid;
        if (TryGetEnum("DashStyle", ref dashStyle))
        {
          value.DashStyle(dashStyle);
        }

        LineCap endCap = LineCap.Flat;
        if (TryGetEnum("Cap", ref endCap))
        {
          value.EndCap(endCap);
        }

        LineJoin lineJoin = LineJoin.Bevel;
        if (TryGetEnum("Join", ref lineJoin))
        {
          value.LineJoin(lineJoin);
        }

        float miterLimit;
        if (TryGetFloat("MiterLimit", out miterLimit))
        {
          value.MiterLimit(miterLimit);
        }

        LineCap startCap = LineCap.Flat;
        if (TryGetEnum("StartCap", ref startCap))
        {
          value.StartCap(startCap);
        }

        float width;
        if (TryGetFloat(@"Width", out width))
        {
          value.Width(width);
        }

        ScaledSource brush;
        // The brush is read from a nested Color scope by BrushReader, and is left unset when that
        // scope is absent.
        if (TryGetPathSpec("Color", out brush))
        {
          value.Brush(brush);
        }

        return true;
      }
    }

    return false;
  }

  public bool TryGetPathSpec(string name, out ScaledSource value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        // BrushReader reads through this reader, so its lookups resolve inside the named scope
        // opened here.
        return new BrushReader(this).TryReadBrush(out value);
      }
    }

    value = null;
    return false;
  }

  /// <summary>
  /// Size, Style and Name are all required. Align is optional and defaults to Center. An Encoding
  /// entry selects an embedded font loaded from context data; otherwise a system font is built from
  /// FontConfiguration. Both kinds are cached.
  /// </summary>
  public bool TryGetFont(string name, out TextFont value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        int key;
        float size;
        if (TryGetFloat(@"Size", out size))
        {
          System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
          string fontName;
          if (TryGetEnum(@"Style", ref style) && TryGetText(@"Name", out fontName))
          {
            CapsMode alignment = CapsMode.Center;
            TryGetEnum("Align", ref alignment);
            int encoding;
            if (TryGetInt(@"Encoding", out encoding))
            {
              // Mixes the encoding into the base key so that embedded fonts differ from system
              // fonts with the same description. For example, base key 5 with encoding 2 gives (5
              // * 397) ^ 2 = 1985 ^ 2 = 1987.
              key = (GetFontKey(fontName, style, alignment, size) * 397) ^ encoding;
              if (fontCache.ContainsKey(key))
              {
                value = fontCache[key];
                return true;
              }

              // The encoding value is the identifier passed to GetData to fetch the raw font
              // bytes.
              byte[] fontData = this.GetContext().GetData(encoding);
              TrueTypeFontReader reader = new TrueTypeFontReader();
              ItemSettings settings = reader.Read3(new ByteArrayStream(fontData), string.Empty);
              value = new TextFont(size, style, settings, alignment);
            }
            else
            {
              key = GetFontKey(fontName, style, alignment, size);
              if (fontCache.ContainsKey(key))
              {
                value = fontCache[key];
                return true;
              }

              value = FontConfiguration.GetInstance().CreateFormat(fontName, size, style, alignment);
            }

            // Reached only on a cache miss, because both hit paths return earlier. This means Add
            // never sees a key that is already present.
            fontCache.Add(key, value);
            return true;
          }
        }
      }
    }
    value = null;
    return false;
  }

  public bool TryGetBytes(string name, out byte[] value)
  {
    MarkupNode scope;
    if (TryGetScope(name, out scope))
    {
      using (new ContextScope3(scope))
      {
        int encoding;
        if (TryGetInt("Encoding", out encoding))
        {
          // As in TryGetFont, Encoding identifies the data block to return. Nothing is decoded.
          value = GetContext().GetData(encoding);
          return true;
        }
      }
    }

    value = null;
    return false;
  }

  public bool TryGetStringList(string name, out List<string> value)
  {
    MarkupNode node;
    if (TryGetScope(name, out node))
    {
      using (ContextScope3 scope = new ContextScope3(node))
      {
        value = new List<string>();

        // Each child's text becomes one entry, in child order. A child with no text contributes
        // whatever GetText returns.
        using (IEnumerator<MarkupNode> children = scope.GetContext().GetChildren().GetEnumerator())
          while (children.MoveNext())
          {
            using (new ContextScope3(children.Current))
            {
              value.Add(GetCurrentValue());
            }
          }

        return true;
      }
    }

    value = null;
    return false;
  }

  public void LoadResourceEntries(ChannelData data)
  {
    // A null array means there are no resources, and nothing is loaded.
    if (data.GetIndexedValues() == null)
    {
      return;
    }

    for (int index = 0; index < data.GetIndexedValues().Length; index++)
    {
      if (figureCache.ContainsKey(data.GetIndexedValues()[index].GetVersion()))
      {
        // On a cache hit, the array slot is replaced by the cached instance, so entries with the
        // same version share one object.
        data.GetIndexedValues()[index] = figureCache[data.GetIndexedValues()[index].GetVersion()];
      }
      else
      {
        // On a miss, the entry reads its figures from the data block named by its version, and is
        // then cached for later entries.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(GetContext().GetData(data.GetIndexedValues()[index].GetVersion()))))
          data.GetIndexedValues()[index].ReadFigures(reader);
        if (!figureCache.ContainsKey(data.GetIndexedValues()[index].GetVersion()))
          figureCache.Add(data.GetIndexedValues()[index].GetVersion(), data.GetIndexedValues()[index]);
      }
    }
  }

  /// <summary>
  /// Returns true as soon as the scope exists, even when no child produced a pair. Children missing
  /// either value are skipped, and a repeated key makes Dictionary.Add throw.
  /// </summary>
  public bool TryGetDictionary(string name, out Dictionary<string, string> value)
  {
    MarkupNode node;
    if (!TryGetScope(name, out node))
    {
      value = null;
      return false;
    }

    using (ContextScope3 scope = new ContextScope3(node))
    {
      value = new System.Collections.Generic.Dictionary<string, string>();

      using (IEnumerator<MarkupNode> children = scope.GetContext().GetChildren().GetEnumerator())
        while (children.MoveNext())
        {
          using (new ContextScope3(children.Current))
          {
            string key, text;
            if (TryGetText(StringDecoder2.DecodeString(1580722739), out key) && TryGetText(StringDecoder2.DecodeString(1580725621), out text))
            {
              value.Add(key, text);
            }
          }
        }
    }

    return true;
  }

  public bool TryGetColors(string name, out ColorValue9[] value)
  {
    MarkupNode node;
    if (TryGetScope(name, out node))
    {
      using (ContextScope3 scope = new ContextScope3(node))
      {
        List<ColorValue9> colors = new List<ColorValue9>();

        using (IEnumerator<MarkupNode> children = scope.GetContext().GetChildren().GetEnumerator())
          while (children.MoveNext())
          {
            using (new ContextScope3(children.Current))
            {
              ColorValue9 color;
              // Children without the color entry are skipped, so the array can be shorter than the
              // child count, or empty.
              if (TryGetHexColor(StringDecoder2.DecodeString(1580725621), out color))
              {
                colors.Add(color);
              }
            }
          }

        value = colors.ToArray();
        return true;
      }
    }

    value = null;
    return false;
  }

  public bool TryGetColorStops(string name, out LineStyle3[] value)
  {
    MarkupNode node;
    if (TryGetScope(name, out node))
    {
      using (ContextScope3 scope = new ContextScope3(node))
      {
        List<LineStyle3> stops = new List<LineStyle3>();

        using (IEnumerator<MarkupNode> children = scope.GetContext().GetChildren().GetEnumerator())
          while (children.MoveNext())
          {
            using (new ContextScope3(children.Current))
            {
              ColorValue9 color;
              float offset;
              // A stop is kept only when both its color and its offset are present.
              if (TryGetHexColor(StringDecoder2.DecodeString(1580723133), out color) && TryGetFloat(StringDecoder2.DecodeString(1580950262), out offset))
              {
                stops.Add(new LineStyle3(color, offset));
              }
            }
          }

        value = stops.ToArray();
        return true;
      }
    }

    value = null;
    return false;
  }

  /// <summary>
  /// Child scopes are searched one level deep, under the ambient node when a ContextScope3 is
  /// active and under current otherwise.
  /// </summary>
  public bool TryGetScope(string name, out MarkupNode value)
  {
    if ((ContextScope3.GetCurrent() == null))
    {
      value = current.HasChildren() ? current.FindChild(name) : null;
    }
    else
    {
      value = ContextScope3.GetCurrent().GetContext().HasChildren() ? ContextScope3.GetCurrent().GetContext().FindChild(name) : null;
    }

    return (value != null);
  }

  public bool TryGetValue(string name, out Node5 value)
  {
    if ((ContextScope3.GetCurrent() == null))
    {
      // Uses the same current-or-ambient choice as TryGetScope, but looks up attributes added by
      // PopScope instead of children.
      value = current.HasAttributes() ? current.GetAttributeValue(name) : null;
    }
    else
    {
      value = ContextScope3.GetCurrent().GetContext().HasAttributes() ? ContextScope3.GetCurrent().GetContext().GetAttributeValue(name) : null;
    }

    return (value != null);
  }

  /// <summary>
  /// Returns every child with the given name, so callers can handle repeated elements.
  /// </summary>
  public IEnumerable<MarkupNode> GetChildScopes(string name)
  {
    if ((ContextScope3.GetCurrent() == null))
    {
      return current.GetChildrenNamed(name);
    }

    return ContextScope3.GetCurrent().GetContext().GetChildrenNamed(name);
  }

  public void Dispose()
  {
    if ((current != null))
    {
      // Only the node that is still current is disposed. The stack and the font cache are then
      // emptied.
      current.Dispose();
    }

    scopes.Clear();
    fontCache.Clear();
  }

  /// <summary>
  /// Создаёт хэш для кэширования шрифтов
  /// </summary>
  /// <param name="fontName">Имя шрифта</param>
  /// <param name="fontStyle">Стиль шрифта</param>
  /// <param name="alignment">Выравнивание текста</param>
  /// <param name="fontSize">Размер шрифта</param>
  /// <returns>Хэш-код для использования в ключе кэша</returns>
  private int GetFontKey(string fontName, System.Drawing.FontStyle fontStyle, CapsMode alignment, float fontSize)
  {
    // Each field is folded in by XOR and then multiplied by 397: size first, then alignment, then
    // style, with the name's hash XORed last. The multiplications wrap around on overflow in C#'s
    // default unchecked context.
    int hash = fontSize.GetHashCode() * 397;
    hash = (hash ^ (int)alignment) * 397;
    hash = (hash ^ (int)fontStyle) * 397;
    return hash ^ fontName.GetHashCode();
  }
}
