/// <summary>
/// Writes text, image and link markup through a CharacterListFilter, and isStandalone chooses
/// between a whole document and a nested element. WritePageHeader opens a textElement and a
/// paragraphs element, and WriteSectionEnd closes both. WriteTransform and WriteHyperlink open a
/// paragraphs element that WriteGroupEnd or WriteBlockEnd closes. WriteImage, WriteChart and
/// WriteLabel open and close their own elements inside whatever is open. They take coordinates,
/// sizes and colors from the resource cache and the given ElementState.
/// </summary>
internal sealed class ReportPageWriter
{
    // Fields
    private bool isStarted;
    private readonly ResourceCacheBase resourceCache;
    private readonly CharacterListFilter writer;
    /// <summary>
    /// When true, output is a full document that also gets height, valign and a name comment; when
    /// false, it is a nested element.
    /// </summary>
    private readonly bool isStandalone;
    /// <summary>
    /// Holds the index passed to the latest WritePageHeader call.
    /// </summary>
    private int columnIndex;

    // Methods
    internal ReportPageWriter(ResourceCacheBase resourceCache, CharacterListFilter writer, bool isStandalone)
    {
        this.resourceCache = resourceCache;
        this.writer = writer;
        this.isStandalone = isStandalone;
    }

    internal void WritePageHeader(int index, float left, float top)
    {
        this.columnIndex = index;
        if (this.isStandalone)
        {
            // Standalone output starts a document; otherwise the same element nests in the
            // caller's output, and WriteSectionEnd must follow the same choice.
            this.writer.WriteDocumentStart("textElement");
        }
        else
        {
            this.writer.StartElement("textElement");
        }
        if (this.isStandalone)
        {
            this.writer.WriteAttribute("height", "100%");
            this.writer.WriteAttribute("valign", "middle");
        }
        this.writer.WriteAttribute("layout", "absolute");
        // left is converted to pixels and capped at 69120, so a conversion giving 80000 writes
        // 69120. top has no cap.
        this.writer.WriteDouble("left", System.Math.Min(69120.0, GraphicsHelpers.InchesToPixels(left)));
        this.writer.WriteDouble("top", GraphicsHelpers.InchesToPixels(top));
        this.writer.WriteAttribute("columnIndex", string.Format("{0}", index));
        // The name comment is written only for standalone output with a non-empty mapping name.
        if (DataHelpers.HasText(this.resourceCache.GetMappings().GetName()) && this.isStandalone)
        {
            this.writer.GetWriter().WriteComment(string.Format("text element: {0}", this.resourceCache.GetMappings().GetName()));
        }
        this.writer.StartElement("paragraphs");
        IPathBuilder4 matrix = this.resourceCache.GetContext().GetMatrix();
        // LineTo(1.3333334, 1.3333334) in Append order is applied to the context matrix before it
        // is written.
        matrix.LineTo(1.3333334f, 1.3333334f, MatrixOrderKind.Append);
        this.writer.WriteMatrix("transformMatrix", matrix);
    }

    internal void WriteSectionEnd()
    {
        // The first EndElement closes the paragraphs element from WritePageHeader. The next step
        // closes the textElement, by ending the document when output is standalone.
        this.writer.EndElement();
        if (this.isStandalone)
        {
            this.writer.EndDocument();
        }
        else
        {
            this.writer.EndElement();
        }
    }

    internal void WriteBookmark(string alignment, ElementState state, FillRule3 fillRule)
    {
        // The paragraphs element opened here stays open for the caller to close.
        this.writer.StartElement("paragraphs");
        if (state.Content() == null)
        {
            // Without content only the alignment is written, prefixed with "char" under the
            // alternate fill rule; for example, "left" becomes "charleft".
            this.writer.WriteAttribute("paragraphHorzAlign", (!(fillRule == FillRule3.Alternate)) ? alignment : ("char" + alignment));
        }
        else
        {
            // With content, lines and rectangle are opened and both are closed below, which leaves
            // only paragraphs open.
            this.writer.StartElement("lines");
            this.writer.StartElement("rectangle");
            this.writer.WriteMatrix("width", state.Content());
            // With the alternate fill rule halign is "char", otherwise the alignment.
            if (fillRule == FillRule3.Alternate)
            {
                this.writer.WriteAttribute("halign", "char");
            }
            else
            {
                this.writer.WriteAttribute("halign", alignment);
            }
            this.writer.EndElement();
            this.writer.EndElement();
        }
    }

    internal void WriteTransform(IPathBuilder4 matrix)
    {
        this.writer.StartElement("paragraphs");
        this.writer.WriteMatrix("transformMatrix", matrix);
    }

    internal void WriteGroupEnd()
    {
        this.writer.EndElement();
    }

    internal void WriteItem(string text, ElementState state, ItemHelpers.ItemContext context)
    {
        ItemHelpers.WriteItem(this.writer, this.resourceCache, text, state, context);
    }

    internal void WriteCloseTags()
    {
        this.writer.EndNamedElement("fonts");
        this.writer.EndNamedElement("textState");
        this.writer.EndNamedElement("paragraph");
    }

    internal void WriteImage(byte[] data, ImageFormat3 format, System.Drawing.RectangleF bounds, ElementState state)
    {
        this.writer.StartElement("image");
        PathBuilder6 path = new PathBuilder6();
        // width is written only when content exists and is not open.
        if ((state.Content() != null) && !state.Content().IsOpen())
        {
            this.writer.WriteMatrix("width", state.Content());
        }
        path.AddRectangle(bounds);
        // The path string of the bounds rectangle becomes transformMatrix, and the builder is
        // cleared afterwards.
        this.writer.WriteAttribute("transformMatrix", path.GetPath());
        path.Clear();
        this.writer.StartElement("data");
        // The image bytes go inside a data element with clamp tiling, and both data and image are
        // closed here.
        BrushWriter.WriteImage(this.writer, this.resourceCache, data, bounds, TileMode.Clamp, null);
        this.writer.EndElement();
        this.writer.EndElement();
    }

    internal void WriteChart(string text, System.Drawing.PointF position, ElementState state, bool flag)
    {
        System.Collections.Generic.IList<System.Tuple<TextNode, int>> list;
        System.Collections.Generic.IList<TextNode> source;
        System.Text.StringBuilder builder;
        IFontMetrics font;
        source = this.writer.FilterCharacters(state.Options().GetCharacters());
        font = state.Alignment().GetValue();
        if (source.Count > 0xffff)
        {
            // The character list is capped at 65535 entries, so 70000 filtered entries keep only
            // the first 65535.
            source = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Take(source, 0xffff));
        }
        list = this.resourceCache.ResolveIndices(font, source);
        // Nothing is written when the font resolves no indices.
        if (list.Count > 0)
        {
            this.writer.StartElement("rectangle");
            if ((state.Content() != null) && !state.Content().IsOpen())
            {
                this.writer.WriteMatrix("width", state.Content());
            }
            this.writer.WriteFloat("x", position.X);
            this.writer.WriteFloat("y", position.Y);
            // StartPoint must implement IColorProvider, or the cast throws InvalidCastException.
            this.writer.WriteColor("thickness", ((IColorProvider)state.StartPoint()).FillColor());
            this.writer.WriteFloat("width", state.Rotation());
            string fontKey = this.resourceCache.GetKeyName(font);
            this.writer.WriteAttribute("color", fontKey);
            // cellSides is left out when GetCellSides returns an empty string.
            string cellSides = GetCellSides(font, state.Transform());
            if (DataHelpers.HasText(cellSides))
            {
                this.writer.WriteAttribute("cellSides", cellSides);
            }
            // Rotation is both the width attribute and the divisor below, so intersections are
            // written only when it is non-zero.
            if (state.Rotation() != 0f)
            {
                builder = StringBuilderPool.Rent();
                for (int index = 0; index < list.Count; index++)
                {
                    float offset = list[index].Item1.GetY();
                    // A negative Y on the last entry is replaced by 0. Each entry writes (X + Y) ×
                    // 100 / Rotation followed by Item2; for example, X 3, Y 2 and Rotation 50 give
                    // 10.
                    if ((offset < 0f) && (index == (list.Count - 1)))
                    {
                        offset = 0f;
                    }
                    builder.AppendFormat(Resources2.Culture, "{0} {1} ", new object[]
                    {
                        (((list[index].Item1.GetX() + offset) * 100f) / state.Rotation()),
                        list[index].Item2
                    });
                }
                // Starts at 0 and drops one character, so the result omits the trailing space.
                this.writer.WriteAttribute("intersections", builder.ToString(0, builder.Length - 1));
                StringBuilderPool.Return(builder);
            }
            this.writer.EndElement();
        }
    }

    internal void WriteLabel(string alignment, System.Drawing.PointF position)
    {
        this.writer.StartElement("paragraph");
        this.writer.WriteAttribute("paragraphHorzAlign", alignment);
        // The position is written as two formatted numbers separated by a space, with an empty
        // color.
        string text = string.Format("{0} {1}", ValueConverter6.FormatFloatTwo(position.X), ValueConverter6.FormatFloatTwo(position.Y));
        this.writer.WriteAttribute("transformMatrix", text);
        this.writer.WriteColor("color", System.Drawing.Color.Empty);
        this.writer.EndElement();
    }

    /// <summary>
    /// Returns empty when the style equals the font's GetBounds value. Otherwise bold plus italic
    /// gives "topAndBottom", bold alone "right", italic alone "bottom", and any other difference
    /// empty. The combined check must stay first, because the single-flag checks would also match
    /// it.
    /// </summary>
    private static string GetCellSides(IFontMetrics font, FontStyle3 style)
    {
        string empty = string.Empty;
        if (font.GetBounds() != style)
        {
            if ((style & (FontStyle3.Bold | FontStyle3.Italic)) == (FontStyle3.Bold | FontStyle3.Italic))
            {
                return "topAndBottom";
            }
            if ((style & FontStyle3.Bold) != 0)
            {
                return "right";
            }
            if ((style & FontStyle3.Italic) != 0)
            {
                return "bottom";
            }
        }
        return empty;
    }

    internal void WriteHyperlink(LayoutItem6 link)
    {
        this.writer.StartElement("paragraphs");
        // Opens a paragraphs element that WriteBlockEnd closes.
        this.writer.WriteAttribute("linkType", this.GetLinkTarget(link));
    }

    internal void WriteBlockEnd()
    {
        this.writer.EndElement();
    }

    private string GetLinkTarget(LayoutItem6 link)
    {
        // Without the prefix flag the text is used as it is. With the flag, it becomes a page
        // reference built from the cache's indexed name, bracketed when output is not standalone;
        // for example, name 3 gives "#page=3" or "[#page=3]".
        if (!link.GetPrefixFlag())
        {
            return link.GetText();
        }
        if (this.isStandalone)
        {
            return string.Format("#page={0}", this.resourceCache.GetIndexedName(link.GetText()));
        }
        return string.Format("[#page={0}]", this.resourceCache.GetIndexedName(link.GetText()));
    }
}
