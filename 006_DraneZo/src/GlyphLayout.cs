/// <summary>
/// Holds a run of positioned glyphs and answers per-glyph queries for codes, origins, transforms,
/// outlines and hit boxes, along with whole-run paths and bounds. The glyph data lives in the
/// ShapeElement2 array. This class adds a visibility flag per glyph, a pen position after the last
/// glyph, and several caches built on demand: per-glyph hit paths, the combined outline path,
/// overall bounds and layout bounds. SetGlyphVisible, SetGlyphOrigin and SetGlyphTransform clear
/// those caches, so the next read rebuilds them from current data. Most index queries return empty
/// or default values when the index is out of range, but the visibility methods and GetGlyphPath
/// index the arrays directly.
/// </summary>
internal sealed class GlyphLayout : IGlyphSource
{
  /// <summary>
  /// Holds one flag per glyph, and all flags start true. Hidden glyphs get no hit path and are left
  /// out of the combined outline.
  /// </summary>
  private bool[] glyphVisible;
  /// <summary>
  /// Pen position after the last glyph. GetGlyphOrigin and SetGlyphOrigin use it when the index
  /// equals the glyph count.
  /// </summary>
  private System.Drawing.PointF endPoint;
  /// <summary>
  /// ComputeLayoutBounds compares the buffer's state against this value to tell whether the state
  /// changed since its last call.
  /// </summary>
  private DocumentState3 lastState;
  private IMeasurable3 measurer;
  private ShapeElement2[] glyphs;
  private CultureSettings culture;
  /// <summary>
  /// Cache for GetCombinedPath; null means it must be rebuilt.
  /// </summary>
  private System.Drawing.Drawing2D.GraphicsPath combinedPath;
  /// <summary>
  /// Cache for ComputeBounds; an empty rectangle means it has not been computed yet.
  /// </summary>
  private System.Drawing.RectangleF bounds;
  private System.Drawing.RectangleF layoutBounds;
  /// <summary>
  /// Per-glyph hit paths filled by BuildGlyphPaths. A null entry for a visible glyph triggers a
  /// rebuild.
  /// </summary>
  private System.Drawing.Drawing2D.GraphicsPath[] glyphPaths;

  public GlyphLayout(IMeasurable3 measurer, ShapeElement2[] glyphs, CultureSettings culture)
  {
    this.measurer = measurer;
    this.glyphs = glyphs;
    this.culture = culture;
    this.combinedPath = null;
    this.layoutBounds = new System.Drawing.RectangleF();
    this.bounds = new System.Drawing.RectangleF();
    this.glyphPaths = new System.Drawing.Drawing2D.GraphicsPath[glyphs.Length];
    this.glyphVisible = new bool[glyphs.Length];
    for (int index = 0; index < glyphs.Length; ++index)
      this.glyphVisible[index] = true;
    // With no glyphs the end point keeps its default of (0, 0).
    if (glyphs.Length == 0)
      return;
    this.endPoint = glyphs[glyphs.Length - 1].GetOffset();
    // The end point is the last glyph's offset moved right by its horizontal advance; an offset of
    // (40, 12) with an advance of (8, 0) gives (48, 12).
    this.endPoint = new System.Drawing.PointF((float) ((double) this.endPoint.X + (double) glyphs[glyphs.Length - 1].GetAdvance().X), (float) this.endPoint.Y);
  }

  public int GetCharacterIndex(int index)
  {
    if (index < 0 || index > this.glyphs.Length - 1)
      return -1;
    // Returns the glyph's GetColorValue, which GetGlyphCodes and GetGlyphBox also use as its code.
    // An out-of-range index gives -1.
    return this.glyphs[index].GetColorValue();
  }

  public int[] GetGlyphCodes(int start, int count, int[] codes)
  {
    // An invalid range returns an empty array rather than throwing. When the caller supplies
    // codes, values are written from position 0, so that array must hold at least count entries.
    if (count < 0)
      return new int[0];
    if (start < 0)
      return new int[0];
    if (start + count > this.glyphs.Length)
      return new int[0];
    if (codes == null)
      codes = new int[count];
    for (int index = start; index < start + count; ++index)
      codes[index - start] = this.glyphs[index].GetColorValue();
    return codes;
  }

  public System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(int index)
  {
    // The first request for a missing path of a visible glyph rebuilds the paths of all glyphs at
    // once, because neighbouring glyphs adjust each other's rectangles during the build.
    if (this.glyphPaths[index] == null && this.glyphVisible[index])
      this.BuildGlyphPaths();
    // A hidden glyph gets a new empty path on every call.
    return this.glyphPaths[index] == null ? new System.Drawing.Drawing2D.GraphicsPath() : this.glyphPaths[index];
  }

  public System.Drawing.Drawing2D.Matrix GetGlyphTransform(int index)
  {
    if (index < 0 || index > this.glyphs.Length - 1)
      return new System.Drawing.Drawing2D.Matrix();
    return this.glyphs[index].Transform;
  }

  public System.Drawing.Drawing2D.GraphicsPath GetSelectionPath(int index)
  {
    if (index < 0 || index > this.glyphs.Length - 1)
      return new System.Drawing.Drawing2D.GraphicsPath();
    return this.glyphs[index].Outline;
  }

  public System.Drawing.RectangleF ComputeLayoutBounds(TextBuffer3 buffer)
  {
    buffer.PeekPrevious();
    DocumentState3 state = (DocumentState3) buffer.GetProperty(StringDecoder2.GetString(1579632230));
    // An unchanged state returns the stored bounds. Otherwise a new DocumentState3 built from the
    // current state becomes the comparison point for the next call.
    if (DocumentState3.AreEquivalent(state, this.lastState))
      return this.layoutBounds;
    if (this.layoutBounds.IsEmpty)
      this.layoutBounds = new System.Drawing.RectangleF();
    this.lastState = new DocumentState3(state);
    return this.layoutBounds;
  }

  private void BuildGlyphPaths()
  {
    // Ascent and descent set the vertical extent of every glyph cell; descent is kept positive.
    float ascent = 0.0f;
    float descent = 0.0f;
    if (this.measurer != null)
    {
      ShapeParameters shapeParameters = new ShapeParameters();
      ascent = shapeParameters.GetEnd();
      descent = shapeParameters.GetStart();
      if (descent < 0.0f)
        descent = -descent;
    }
    // When the measurer supplies no ascent, both extents become the largest ascent and descent
    // over the visible glyph boxes. A box at Y -9 with height 12 gives ascent 9 and descent 3.
    if (ascent == 0.0f)
    {
      float maxAscent = 0.0f;
      float maxDescent = 0.0f;
      for (int index = 0; index < this.GetLength(); ++index)
      {
        if (this.glyphVisible[index])
        {
          PlacementInfo box = this.GetGlyphBox(index);
          if (box != null)
          {
            System.Drawing.RectangleF boxBounds = box.GetBounds();
            ascent = -boxBounds.Y;
            descent = boxBounds.Height - ascent;
            if (ascent > maxAscent)
              maxAscent = ascent;
            if (descent > maxDescent)
              maxDescent = descent;
          }
        }
      }
      ascent = maxAscent;
      descent = maxDescent;
    }
    System.Drawing.Drawing2D.GraphicsPath[] paths = new System.Drawing.Drawing2D.GraphicsPath[this.GetLength()];
    bool[] joined = new bool[this.GetLength()];
    float referenceWidth = -1f;
    float referenceHeight = -1f;
    // Each visible glyph gets a cell as wide as its box advance and as tall as ascent plus
    // descent. The cell is moved to the glyph's origin and then through the glyph's own transform,
    // and the largest cell width and height are kept as references.
    for (int index = 0; index < this.GetLength(); ++index)
    {
      if (!this.glyphVisible[index])
      {
        paths[index] = null;
      }
      else
      {
        System.Drawing.Drawing2D.Matrix glyphTransform = this.GetGlyphTransform(index);
        PlacementInfo box = this.GetGlyphBox(index);
        System.Drawing.RectangleF cell = new System.Drawing.RectangleF(0.0f, -ascent, box.GetAdvance(), ascent + descent);
        System.Drawing.PointF origin = this.GetGlyphOrigin(index);
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
        matrix.Translate(origin.X, origin.Y);
        if (glyphTransform != null)
          matrix.Multiply(glyphTransform);
        paths[index] = new System.Drawing.Drawing2D.GraphicsPath();
        paths[index].AddRectangle(cell);
        paths[index].Transform(matrix);
        matrix.Dispose();
        System.Drawing.RectangleF cellBounds = paths[index].GetBounds();
        referenceWidth = System.Math.Max(referenceWidth, cellBounds.Width);
        referenceHeight = System.Math.Max(referenceHeight, cellBounds.Height);
        // cell.X is always 0 here, so this test depends only on ascent. A glyph that passes copies
        // the previous glyph's joined flag, the first glyph sets the flag itself, and joined
        // glyphs are skipped by the widening below.
        if (cell.Y <= 0.0f && cell.X <= 0.0f)
        {
          if (index > 0)
            joined[index] = joined[index - 1];
          else
            joined[index] = true;
        }
      }
    }
    System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
    for (int index = 0; index < this.GetLength(); ++index)
    {
      if (paths[index] != null)
        outline.AddRectangle(paths[index].GetBounds());
    }
    System.Drawing.RectangleF totalBounds = outline.GetBounds();
    // A run less than one and a half cells tall is treated as a horizontal line. Each unjoined
    // glyph gains a rectangle spanning the whole line height, so a hit above or below the glyph
    // still lands on it.
    if ((double) totalBounds.Height < (double) referenceHeight * 1.5)
    {
      for (int index = 0; index < this.GetLength(); ++index)
      {
        if (!joined[index] && paths[index] != null)
        {
          System.Drawing.RectangleF glyphBounds = paths[index].GetBounds();
          float left = glyphBounds.X;
          float width = glyphBounds.Width;
          if (index < this.GetLength() - 1 && paths[index + 1] != null)
          {
            System.Drawing.RectangleF next = paths[index + 1].GetBounds();
            if (next.X > left)
            {
              float gap = next.X - left;
              // When the next glyph starts between 85% and 115% of this glyph's width away, the
              // gap is split between the two. Width 10 and gap 11 give half 0.5, so this glyph
              // grows to 10.5 and the next one starts 0.5 earlier and grows by 0.5.
              if ((double) gap < (double) width * 1.15 && (double) gap > (double) width * 0.85)
              {
                float half = (gap - width) * 0.5f;
                width += half;
                next.X = next.X - half;
                next.Width = next.Width + half;
                paths[index + 1].AddRectangle(next);
              }
            }
          }
          paths[index].AddRectangle(new System.Drawing.RectangleF(left, totalBounds.Y, width, totalBounds.Height));
        }
      }
    }
    else if ((double) totalBounds.Width < (double) referenceWidth * 1.5)
    {
      // Otherwise, a run less than one and a half cells wide is treated as a vertical column and
      // gets the same treatment along Y, with rectangles spanning the whole column width. Runs
      // that are larger in both directions keep only their transformed cells.
      for (int index = 0; index < this.GetLength(); ++index)
      {
        if (!joined[index] && paths[index] != null)
        {
          System.Drawing.RectangleF glyphBounds = paths[index].GetBounds();
          float top = glyphBounds.Y;
          float height = glyphBounds.Height;
          if (index < this.GetLength() - 1 && paths[index + 1] != null)
          {
            System.Drawing.RectangleF next = paths[index + 1].GetBounds();
            if (next.Y > top)
            {
              float gap = next.Y - top;
              if ((double) gap < (double) height * 1.15 && (double) gap > (double) height * 0.85)
              {
                float half = (gap - height) * 0.5f;
                height += half;
                next.Y = next.Y - half;
                next.Height = next.Height + half;
                paths[index + 1].AddRectangle(next);
              }
            }
          }
          paths[index].AddRectangle(new System.Drawing.RectangleF(totalBounds.X, top, totalBounds.Width, height));
        }
      }
    }
    // The new paths replace every cached entry, and hidden glyphs are stored as null.
    System.Array.Copy(paths, 0, this.glyphPaths, 0, this.GetLength());
  }

  [System.Runtime.CompilerServices.SpecialName]
  public IMeasurable3 GetOwner()
  {
    return this.measurer;
  }

  public CultureSettings GetOutlineOptions()
  {
    return this.culture;
  }

  public PlacementInfo GetGlyphBox(int index)
  {
    if (index < 0 || index > this.glyphs.Length - 1)
      return new PlacementInfo();
    // Each glyph except the last has its box adjusted by the measurer's kerning and offset for the
    // pair it forms with the next glyph. The last glyph, or any glyph when there is no measurer,
    // returns its plain Shape.
    if (index < this.glyphs.Length - 1 && this.measurer != null)
    {
      float kerning = this.measurer.GetKerning(this.glyphs[index].GetColorValue(), this.glyphs[index + 1].GetColorValue());
      float offset = this.measurer.GetOffset(this.glyphs[index].GetColorValue(), this.glyphs[index + 1].GetColorValue());
      return this.glyphs[index].HitTest(kerning, offset);
    }
    return this.glyphs[index].Shape;
  }

  public System.Drawing.Drawing2D.GraphicsPath GetGlyphOutline(int index)
  {
    if (index < 0 || index > this.glyphs.Length - 1)
      return new System.Drawing.Drawing2D.GraphicsPath();
    return this.glyphs[index].Outline;
  }

  public System.Drawing.RectangleF GetGlyphBounds(int index)
  {
    return this.GetGlyphPath(index).GetBounds();
  }

  public System.Drawing.PointF GetGlyphOrigin(int index)
  {
    // An index equal to the glyph count is valid and returns the pen position after the last
    // glyph.
    if (index == this.glyphs.Length)
      return this.endPoint;
    if (index < 0 || index > this.glyphs.Length - 1)
      return new System.Drawing.PointF();
    return this.glyphs[index].GetOffset();
  }

  public float[] GetGlyphCoordinates(int start, int count, float[] coordinates)
  {
    // The range may extend one slot past the last glyph, and that extra slot receives the end
    // point. With 3 glyphs, start 0 and count 4 fill 8 floats: three offsets as x,y pairs, then
    // the end point at positions 6 and 7.
    if (count < 0 || start < 0 || start + count > this.glyphs.Length + 1)
      return new float[0];
    if (coordinates == null)
      coordinates = new float[count * 2];
    if (start + count == this.glyphs.Length + 1)
    {
      --count;
      coordinates[count * 2] = (float) this.endPoint.X;
      coordinates[count * 2 + 1] = (float) this.endPoint.Y;
    }
    for (int index = start; index < start + count; ++index)
    {
      System.Drawing.PointF pointF = this.glyphs[index].GetOffset();
      coordinates[(index - start) * 2] = (float) pointF.X;
      coordinates[(index - start) * 2 + 1] = (float) pointF.Y;
    }
    return coordinates;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public System.Drawing.RectangleF ComputeBounds()
  {
    // Because an empty rectangle marks the cache as unset, a run whose paths have empty bounds is
    // recomputed on each call.
    if (this.bounds.IsEmpty)
    {
      System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
      // The bounds come from the hit paths, so they include the widening done in BuildGlyphPaths.
      for (int index = 0; index < this.GetLength(); ++index)
        graphicsPath.AddPath(this.GetGlyphPath(index), false);
      this.bounds = graphicsPath.GetBounds();
      graphicsPath.Dispose();
    }
    return this.bounds;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public int GetLength()
  {
    if (this.glyphs == null)
      return 0;
    return this.glyphs.Length;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public System.Drawing.Drawing2D.GraphicsPath GetCombinedPath()
  {
    if (this.combinedPath == null)
    {
      // The combined path is built from the outlines of visible glyphs, not from the hit paths,
      // and is kept until a setter clears it.
      this.combinedPath = new System.Drawing.Drawing2D.GraphicsPath();
      for (int index = 0; index < this.glyphs.Length; ++index)
      {
        if (this.glyphVisible[index])
        {
          System.Drawing.Drawing2D.GraphicsPath outline = this.glyphs[index].Outline;
          if (outline != null)
            this.combinedPath.AddPath(outline, false);
        }
      }
    }
    return this.combinedPath;
  }

  public System.Drawing.Drawing2D.GraphicsPath GetTranslatedPath(float dx, float dy)
  {
    System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
    matrix.Translate(dx, dy);
    // The matrix is applied to the cached combined path itself. The returned object is therefore
    // that cache, and each call's offset adds to earlier ones until a setter clears the cache.
    System.Drawing.Drawing2D.GraphicsPath graphicsPath = this.GetCombinedPath();
    graphicsPath.Transform(matrix);
    matrix.Dispose();
    return graphicsPath;
  }

  public void SetGlyphVisible(int index, bool visible)
  {
    // Unchanged visibility leaves every cache intact. Otherwise all whole-run caches and this
    // glyph's hit path are cleared.
    if (visible == this.glyphVisible[index])
      return;
    this.combinedPath = null;
    this.layoutBounds = new System.Drawing.RectangleF();
    this.bounds = new System.Drawing.RectangleF();
    this.glyphVisible[index] = visible;
    this.glyphPaths[index] = (System.Drawing.Drawing2D.GraphicsPath) null;
  }

  public bool HasGlyph(int index)
  {
    return this.glyphVisible[index];
  }

  public int CountCharacters(int first, int last)
  {
    int count = 0;
    if (first < 0)
      first = 0;
    if (last > this.glyphs.Length - 1)
      last = this.glyphs.Length - 1;
    for (int index = first; index <= last; ++index)
    {
      ShapeElement2 glyph = this.glyphs[index];
      // A glyph with value -1 counts as one character, and any other glyph counts the length of
      // its key, so keys "f" and "fi" total 3. The range is first clamped to the glyphs, and an
      // empty range gives 0.
      if (glyph.GetColorValue() == -1)
      {
        ++count;
      }
      else
      {
        string str = glyph.GetKey();
        count += str.Length;
      }
    }
    return count;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public System.Drawing.RectangleF ComputeVisualBounds()
  {
    return this.GetCombinedPath().GetBounds();
  }

  public void SetGlyphOrigin(int index, System.Drawing.PointF origin)
  {
    // Moving the end point clears no cache.
    if (index == this.glyphs.Length)
    {
      this.endPoint = origin;
      return;
    }
    if (index < 0 || index > this.glyphs.Length - 1)
      return;
    // Clearing the whole-run caches and this glyph's hit path makes the next read use the new
    // offset.
    this.combinedPath = null;
    this.layoutBounds = new System.Drawing.RectangleF();
    this.glyphs[index].SetOffset(origin);
    this.glyphPaths[index] = (System.Drawing.Drawing2D.GraphicsPath) null;
    this.bounds = new System.Drawing.RectangleF();
  }

  public void SetGlyphTransform(int index, System.Drawing.Drawing2D.Matrix transform)
  {
    if (index < 0 || index > this.glyphs.Length - 1)
      return;
    this.combinedPath = null;
    this.layoutBounds = new System.Drawing.RectangleF();
    this.bounds = new System.Drawing.RectangleF();
    this.glyphs[index].Transform = transform;
    this.glyphPaths[index] = (System.Drawing.Drawing2D.GraphicsPath) null;
  }
}
