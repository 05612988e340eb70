/*
 * Provides a read-only window over part of an array, a page-layout base that builds page, layer
 * and positioned-element nodes in a shared layout context, an XML reader for report style
 * settings, and a composite key for location lookups. ArraySlice maps slice-relative indexes onto
 * an offset into one backing array, and its nested enumerator walks the slice through the
 * bounds-checked indexer. PageLayoutBase works through the static LayoutContextHost: Arrange may
 * add a closing paragraph and then create a page, and that page becomes the current header.
 * AddLayer, SetActiveLayer and AddPositionedElement then append to that header. ReportStyle is
 * filled from XML child elements first and from attributes second.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

internal struct ArraySlice<T>
{
    private readonly T[] _array;
    private readonly int _offset;
    private readonly int _count;

    /// <summary>
    /// A null array is accepted only for an empty slice. It is replaced by an empty array, so no
    /// later member needs a null check.
    /// </summary>
    public ArraySlice(T[] array, int offset, int count)
    {
        _offset = offset;
        _count = count;
        if (array == null)
        {
            if (offset != 0 || count != 0)
                throw new ArgumentException(StringTable5.Lookup(-843772865));
            _array = new T[0];
        }
        else
            _array = array;
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    internal T this[int index]
    {
        get
        {
            // Casting both sides to uint rejects negative indexes in the same comparison, because
            // -1 becomes 4294967295. Index 0 with a count of 0 also throws.
            if ((uint)index >= (uint)_count)
                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843772702));
            return _array[index + _offset];
        }
    }

    internal int GetLength()
    {
        return _count;
    }

    /// <summary>
    /// Array.IndexOf searches only the window from _offset for _count items and returns an absolute
    /// position. For example, with offset 3, an item at array index 5 yields 2.
    /// </summary>
    public int IndexOf(T item)
    {
        // The index is relative to the slice, and an absent item gives -1.
        int found = Array.IndexOf(_array, item, _offset, _count);
        return found < 0 ? -1 : found - _offset;
    }

    /// <summary>
    /// Neither overload checks its arguments against the current slice. The new window is only
    /// offset from this slice's start.
    /// </summary>
    public ArraySlice<T> Slice(int start) => new ArraySlice<T>(_array, _offset + start, _count - start);

    public ArraySlice<T> Slice(int start, int length) => new ArraySlice<T>(_array, _offset + start, length);

    public T[] ToArray()
    {
        T[] result = new T[_count];
        for (int i = 0; i < _count; i++)
            result[i] = _array[_offset + i];
        return result;
    }

    /// <summary>
    /// Throws when the destination is shorter than this slice. An empty slice always succeeds, even
    /// into an empty destination.
    /// </summary>
    public void CopyTo(ArraySlice2<T> destination)
    {
        if (!TryCopyTo(destination))
            throw new ArgumentException(StringTable5.Lookup(-843772681));
    }

    private bool TryCopyTo(ArraySlice2<T> destination)
    {
        int length = _count, destinationLength = destination.Count();
        if (length == 0)
            return true;
        // The lengths are compared as unsigned values. Only a destination at least as long as the
        // slice passes on to the copy loop.
        if ((uint)length > (uint)destinationLength)
            return false;
        // The copy goes through both indexers, so each element is bounds-checked against its own
        // slice.
        for (int i = 0; i < GetLength(); i++)
            destination[i] = this[i];
        return true;
    }

    public override string ToString()
    {
        // Only a char slice is turned into its text, one element at a time. Every other element
        // type gets a formatted description built from the type and the array length.
        if (typeof(T) == typeof(char))
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < _count; i++)
                builder.Append((object)_array[_offset + i]);
            return builder.ToString();
        }
        return string.Format(StringTable5.Lookup(-843772789), (object)typeof(T), (object)_array.Length);
    }

    public Enumerator2 GetEnumerator() => new Enumerator2(this);

    internal struct Enumerator2
    {
        private readonly ArraySlice<T> _slice;
        /// <summary>
        /// Starts at -1 so that the first MoveNext lands on index 0. Reading Current before that
        /// throws through the indexer.
        /// </summary>
        private int _position;

        internal Enumerator2(ArraySlice<T> slice)
        {
            _slice = slice;
            _position = -1;
        }

        public bool MoveNext()
        {
            int next = _position + 1;
            if (next < _slice.GetLength())
            {
                _position = next;
                return true;
            }
            return false;
        }

        public T Current() => _slice[_position];
    }
}

internal abstract class PageLayoutBase : LayoutVisitor
{
    private bool _forceLayout;

    /// <summary>
    /// Called by Visit with the group and a freshly created empty element collection for each
    /// visit.
    /// </summary>
    protected abstract bool ApplyLayoutRules(GroupLayout group, ElementCollection4 elements);

    /// <summary>
    /// Resets the shared scale and horizontal offset before deciding whether a new page is needed.
    /// A page is created when there is no root child, when the stored size differs, or when
    /// _forceLayout was set through SetForceLayout.
    /// </summary>
    internal void Arrange(SizeF pageSize, RectangleF contentBounds)
    {
        bool marginsChanged = HaveMarginsChanged(pageSize, contentBounds);
        LayoutContextHost.SetScale(0);
        LayoutContextHost.SetOffsetX(0);
        marginsChanged = true;
        EnsureParagraphBreak();
        if (marginsChanged || LayoutContextHost.GetRoot().GetChildCount() == 0 || HasSizeChanged(pageSize) || _forceLayout)
            CreatePage(pageSize, contentBounds, marginsChanged);
    }

    /// <summary>
    /// Looks only at the last child of the last page's paragraph. When that child is a TextRun of
    /// two or more characters that does not end in '\r', a new paragraph holding a single run is
    /// appended to the root children. A one-character run never triggers this.
    /// </summary>
    private void EnsureParagraphBreak()
    {
        if (LayoutContextHost.GetRoot().GetChildCount() == 0 || LayoutContextHost.GetRootChildren().GetChildCount() == 0)
            return;
        ParagraphBlock last = LayoutContextHost.GetLastPage() as ParagraphBlock;
        if (last == null || last.GetChildCount() == 0 || last[last.GetChildCount() - 1] is not TextRun)
            return;
        TextRun run = (TextRun)last[last.GetChildCount() - 1];
        if (run.GetText().Length > 1 && run.GetText()[run.GetText().Length - 1] != '\r')
        {
            ParagraphBlock paragraph = new ParagraphBlock(new AttributeSet(), null);
            paragraph.AddElement(new TextRun(StringTable5.Lookup(-844753817), new AttributeSet(), (ActionReader)null));
            LayoutContextHost.GetRootChildren().AddElement(paragraph);
        }
    }

    /// <summary>
    /// Only GroupLayout items are accepted. Any other item throws, with this visitor's ToString
    /// appended to the message.
    /// </summary>
    internal override bool Visit(LayoutItem3 item) =>
        item is not GroupLayout group
            ? throw new ArgumentException(StringTable5.Lookup(-844709971) + ToString())
            : ApplyLayoutRules(group, new ElementCollection4());

    /// <summary>
    /// The stored width and height are unboxed straight to float. CreatePage stores them as boxed
    /// floats, and a value of any other boxed type would throw InvalidCastException here.
    /// </summary>
    private bool HasSizeChanged(SizeF pageSize) =>
        !TextBlockGeometry.AreClose((float)LayoutContextHost.GetRootChildren().GetAttributes()[PropertyKey.Width], pageSize.Width) ||
        !TextBlockGeometry.AreClose((float)LayoutContextHost.GetRootChildren().GetAttributes()[PropertyKey.Height], pageSize.Height);

    /// <summary>
    /// A missing root child or a missing top margin counts as changed. Only the top margin's
    /// presence is checked, because CreatePage always writes the left and top margins together.
    /// Both margins are compared with the content bounds using 30 as the tolerance argument.
    /// </summary>
    private bool HaveMarginsChanged(SizeF pageSize, RectangleF contentBounds)
    {
        if (LayoutContextHost.GetRoot().GetChildCount() == 0)
            return true;
        if (!LayoutContextHost.GetRootChildren().GetAttributes().Contains(PropertyKey.TopMargin))
            return true;
        bool changed = false;
        float top = (float)LayoutContextHost.GetRootChildren().GetAttributes()[PropertyKey.TopMargin];
        changed = !TextBlockGeometry.WithinTolerance((double)top, contentBounds.Top, 30d);
        float left = (float)LayoutContextHost.GetRootChildren().GetAttributes()[PropertyKey.LeftMargin];
        changed |= !TextBlockGeometry.WithinTolerance((double)left, contentBounds.Left, 30d);
        return changed;
    }

    /// <summary>
    /// Margins are set only when setMargins is true, and each is clamped to zero or more. For
    /// example, a page height of 792 with a content bottom of 742 gives a bottom margin of 50.
    /// </summary>
    private void CreatePage(SizeF pageSize, RectangleF contentBounds, bool setMargins)
    {
        AttributeSet attributes = new AttributeSet();
        attributes.Set(PropertyKey.Width, (object)pageSize.Width);
        attributes.Set(PropertyKey.Height, (object)pageSize.Height);
        if (setMargins)
        {
            attributes.Set(PropertyKey.TopMargin, (object)ArrayHelper.Max(contentBounds.Top, 0));
            attributes.Set(PropertyKey.BottomMargin, (object)ArrayHelper.Max(pageSize.Height - contentBounds.Bottom, 0));
            // The left margin is also kept in the shared context as the Y offset, and the
            // attribute is read back from there.
            LayoutContextHost.SetOffsetY(ArrayHelper.Max(contentBounds.Left, 0));
            attributes.Set(PropertyKey.LeftMargin, (object)LayoutContextHost.GetOffsetY());
            attributes.Set(PropertyKey.RightMargin, (object)ArrayHelper.Max(pageSize.Width - contentBounds.Right, 0));
        }
        PageLayout3 page = new PageLayout3(attributes);
        // The new page becomes the header, so later AddLayer and AddPositionedElement calls append
        // to this page until the header is replaced.
        LayoutContextHost.GetRoot().AddElement(page);
        LayoutContextHost.SetHeader(page);
    }

    /// <summary>
    /// Each round runs cleanup, segment splitting and fragment merging, then compacts the shapes.
    /// The changed flag is never reset, so once any round reports a change, the loop runs to the
    /// merge limit instead of stopping early.
    /// </summary>
    internal static void RunRepeatedPasses(ShapeGroup2 shapes, ElementCollection4 elements)
    {
        bool changed = false;
        for (int i = 0; i < ShapeSimplifier.GetMergeLimit(); i++)
        {
            changed |= ShapeSimplifier.CleanupShapes(shapes, elements);
            changed |= PathSegmenter.SplitSegments(shapes, elements);
            changed |= ShapeSimplifier.MergeFragments(shapes, elements);
            if (!changed)
                break;
            shapes.Compact();
        }
    }

    internal void SetForceLayout(bool value) => _forceLayout = value;

    /// <summary>
    /// Builds the X, Y, Width and Height attributes for a placed element from the item's bounds.
    /// When the option is enabled and the first element of a shape group is a script block, Y is
    /// raised by that block's largest font size.
    /// </summary>
    protected AttributeSet BuildBoxProperties(LayoutItem3 item)
    {
        AttributeSet box;
        float scriptOffset = 0;
        if (AppContext.GetCurrent().GetOptions().IsEnabled() && item is ShapeGroup shapeGroup && shapeGroup.ElementAt(0, 0).GetItem() is ScriptTextBlock script)
            scriptOffset = script.GetMaxFontSize();
        box = new AttributeSet();
        box.Set(PropertyKey.X, (object)item.GetBounds2().X);
        box.Set(PropertyKey.Y, (object)(item.GetBounds2().Y - scriptOffset));
        box.Set(PropertyKey.Height, (object)(item.GetBounds2().Height + 3));
        // Shape groups get a padding of the larger of 1.5 times the font size and 15% of the
        // width, when the context is dirty or the group has one shape. Other items get 0 when
        // dirty and 1 otherwise. The padding is capped at 12. For example, font size 6 and width
        // 40 give max(9, 6) = 9, so the width is 49. Width 100 gives 15, which is capped to 12, so
        // the width is 112.
        float width = Math.Max(item.GetMeasure(), item.GetBounds2().Width),
            padding = item is ShapeGroup shapes && (LayoutContextHost.GetDirty() || shapes.GetCount() == 1)
                ? Math.Max(item.GetFontSize() * 1.5f, width * 0.15f)
                : LayoutContextHost.GetDirty() ? 0 : 1;
        box.Set(PropertyKey.Width, (object)(width + Math.Min(padding, 12)));
        return box;
    }

    /// <summary>
    /// Appends a layer node to the current header and makes that layer the header. It returns the
    /// previous header so the caller can restore it with SetActiveLayer after filling the layer.
    /// </summary>
    internal ContentNode AddLayer(LayoutNode2 layer)
    {
        LayerNode node = new LayerNode();
        node.GetAttributes().Set(PropertyKey.LayerId, layer.GetText());
        // The angle attribute is written only for a non-zero value, so a zero angle leaves the
        // attribute absent.
        if (!layer.GetScale().Equals(0f))
            node.GetAttributes().Set(PropertyKey.LayerAngle, (object)layer.GetScale());
        LayoutContextHost.GetHeader().AddElement(node);
        ContentNode previous = LayoutContextHost.GetHeader();
        LayoutContextHost.SetHeader(node);
        return previous;
    }

    internal void SetActiveLayer(ContentNode node) => LayoutContextHost.SetHeader(node);

    protected void AddPositionedElement(ContourMarker marker)
    {
        AttributeSet box = BuildBoxProperties(marker);
        LayoutContextHost.GetHeader().AddElement(new PositionedElement(marker, false, true, marker.GetAnchor(), box));
        // Records the marker's bottom edge in the shared scale. Arrange resets this value to zero.
        LayoutContextHost.SetScale(marker.GetBounds2().Bottom);
    }
}

internal class ReportStyle : XmlSettings
{
    private ShapeNode _styleDefinition;
    private uint _number;
    /// <summary>
    /// Null means the attribute was absent or could not be parsed as an unsigned integer.
    /// </summary>
    private uint? _startIndex, _endIndex;

    internal ShapeNode StyleDefinition() => _styleDefinition;

    internal void SetStyleDefinition(ShapeNode value) => _styleDefinition = value;

    internal uint Number() => _number;

    internal void SetNumber(uint value) => _number = value;

    internal uint? StartIndex() => _startIndex;

    internal void SetStartIndex(uint? value) => _startIndex = value;

    internal uint? EndIndex() => _endIndex;

    internal void SetEndIndex(uint? value) => _endIndex = value;

    /// <summary>
    /// Child elements are read before attributes. Unrecognised element and attribute names are
    /// ignored, and every name match ignores case.
    /// </summary>
    internal static ReportStyle FromXml3(XmlNode node)
    {
        ReportStyle style = new ReportStyle();
        ReadChildNodes(node, style);
        ReadAttributes(node, style);
        return style;
    }

    private static void ReadChildNodes(XmlNode node, ReportStyle style)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable5.Lookup(-844740035), StringComparison.OrdinalIgnoreCase))
            {
                style.SetStyleDefinition(ShapeNode.Parse(child));
                continue;
            }
            // The section and frame lists are parsed from the child's own children, not from the
            // child itself.
            if (child.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
                style.SetSections(ChildParser.ParseSections(child.ChildNodes));
            else if (child.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
                style.SetFrames(ChildParser.ParseFrames(child.ChildNodes));
        }
    }

    /// <summary>
    /// Values that match none of the three strings leave the mode unchanged. The lookup key that
    /// gives Even here gives First in ApplyKind.
    /// </summary>
    private static void ApplyMode(ReportStyle style, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
            style.SetMode(LineCap2.Odd);
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
            style.SetMode(LineCap2.Even);
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
            style.SetMode(LineCap2.Next);
    }

    private static void ApplyKind(ReportStyle style, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
            style.SetKind(TextAlign.Default);
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
            style.SetKind(TextAlign.First);
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
            style.SetKind(TextAlign.Last);
    }

    private static void ReadAttributes(XmlNode node, ReportStyle style)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457454), StringComparison.OrdinalIgnoreCase))
            {
                // A value that is not an unsigned integer is skipped, which leaves the number at
                // its default of 0.
                if (!uint.TryParse(attribute.Value, out uint number))
                    continue;
                style.SetNumber(number);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844455771), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out uint start))
                    style.SetStartIndex(start);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845034356), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out uint end))
                    style.SetEndIndex(end);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
                style.SetLabel(attribute.Value);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
                style.SetAuthor(attribute.Value);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out bool flag))
                    style.SetFlag(flag);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
                style.SetCode(attribute.Value);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out uint version))
                    style.SetVersion(version);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
            {
                // AllowDecimalPoint with the invariant culture accepts "2.5" but rejects a sign,
                // an exponent or a group separator, so "-1.5" leaves the scale unset. The rate and
                // offset attributes below follow the same rule.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double scale))
                    style.SetScale(scale);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
                ApplyMode(style, attribute);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
                ApplyKind(style, attribute);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double rate))
                    style.SetRate(rate);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double offset))
                    style.SetOffset(offset);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
                style.SetNote(attribute.Value);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out int level))
                style.SetLevel(level);
        }
    }
}

/// <summary>
/// Two keys are equal only when both parts and the scope are equal.
/// </summary>
internal struct LocationKey : IEquatable<LocationKey>
{
    private readonly LocationPart _first, _second;
    private readonly IStringProvider _scope;

    public LocationKey(LocationPart first, LocationPart second, IStringProvider scope)
    {
        _first = first;
        _second = second;
        _scope = scope;
    }

    internal LocationPart First() => _first;

    internal LocationPart Second() => _second;

    internal IStringProvider Scope() => _scope;

    public override bool Equals(object obj)
    {
        return obj is LocationKey && Equals((LocationKey)obj);
    }

    public bool Equals(LocationKey other) =>
        First().Equals(other.First()) && Second().Equals(other.Second()) && Equals(Scope(), other.Scope());

    public override int GetHashCode()
    {
        LocationPart first = First();
        int hash = first.GetHashCode() * 397;
        LocationPart second = Second();
        // Both parts are multiplied by the same factor 397, so swapping the first and second part
        // gives the same hash. Equals still tells such keys apart. A null scope adds 0 to the
        // hash.
        return hash ^ second.GetHashCode() * 397 ^ (Scope() != null ? Scope().GetHashCode() : 0);
    }

    /// <summary>
    /// When there is no scope, null is passed as the third format argument, so no scope label
    /// appears in the text.
    /// </summary>
    public override string ToString() => string.Format(StringTable5.Lookup(-844997613), (object)First(),
        (object)Second(), (object)(Scope() != null ? StringTable5.Lookup(-845016053) + Scope().GetLabel() : null));

    public static bool operator ==(LocationKey left, LocationKey right) => left.Equals(right);

    public static bool operator !=(LocationKey left, LocationKey right) => !left.Equals(right);
}
