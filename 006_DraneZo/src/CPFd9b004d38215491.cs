/*
 * Walks a page's layout tree and tracks the pen position, alongside a few small helper types.
 * RendererBase visits five areas of a page in a fixed order. From each area it descends through
 * frames, lists, rows, sums, boxes, lines and inline nodes, calling the abstract hooks for
 * subclasses to draw. It moves a horizontal offset by hand and a vertical offset through a
 * ValueHistory that nested steps save and restore in matching pairs. GroupNode writes its
 * children's identifiers between two fixed strings, ValueHolder wraps one object and compares by
 * it, and PrefixHandler parses two prefixed forms that define or redefine a named value.
 * LookupNode routes two numeric member ids to its Reset and Lookup methods and passes any other id
 * to its base class.
 */
using System;

/// <summary>
/// Holds an ordered list of child nodes and renders them as a block of child identifiers.
/// </summary>
internal sealed class GroupNode : Node3
{
    /// <summary>
    /// Children in the order AddChild2 received them; duplicates are kept and rendered once per
    /// entry.
    /// </summary>
    private System.Collections.Generic.List<Node3> children;

    public GroupNode(RenderContext4 context) : base(context, null, null)
    {
        children = new System.Collections.Generic.List<Node3>();
    }

    /// <summary>
    /// WriteNode comes first, then the opening string, then each child's identifier framed by a
    /// newline on both sides, then the closing string and WriteEnd; with no children only the two
    /// fixed strings appear between WriteNode and WriteEnd.
    /// </summary>
    public override void Render(StreamTableWriter writer)
    {
        writer.WriteNode(this);
        writer.WriteRaw(StringDecoder2.GetString(1580709942));
        int index = 0;
        while (index < children.Count)
        {
            writer.WriteNewLine();
            writer.WriteRaw(children[index].GetIdentifier());
            writer.WriteNewLine();
            index += 1;
        }
        writer.WriteRaw(StringDecoder2.GetString(1580709332));
        writer.WriteEnd();
    }

    public void AddChild2(Node3 child)
    {
        children.Add(child);
    }
}

/// <summary>
/// Wraps one object together with a System.Type; equality and hashing look only at the held object,
/// never at the stored type.
/// </summary>
internal sealed class ValueHolder : ArrayObject, IValueHolder3, System.IEquatable<ValueHolder>
{
    private object value;
    /// <summary>
    /// Kept apart from value and set only through SetValueType; Equals and GetHashCode ignore it.
    /// </summary>
    private System.Type valueType;

    [System.Runtime.CompilerServices.SpecialName]
    public object GetValue()
    {
        return this.value;
    }

    private void SetValue(object value)
    {
        this.value = value;
    }

    internal System.Type ValueType()
    {
        return this.valueType;
    }

    internal void SetValueType(System.Type type)
    {
        this.valueType = type;
    }

    /// <summary>
    /// Never creates entries: returns false and changes nothing when the key is absent, otherwise
    /// assigns through the existing entry and returns true.
    /// </summary>
    private bool TryAssign(ScriptValue2 key, ScriptValue2 newValue)
    {
        if (!this.ContainsEntry(key))
        {
            return false;
        }
        else
        {
            bool assigned;
            this.GetEntry(key).Assign(newValue);
            assigned = true;
            return assigned;
        }
    }

    public override object ToObject()
    {
        return this.GetValue();
    }

    /// <summary>
    /// Uses the runtime type when the declared type is null or object, unwraps Nullable&lt;T&gt; to
    /// T, and otherwise keeps the declared type. For example, a boxed int declared as int? yields
    /// int, and a string declared as object yields string. instance must be non-null in the first
    /// case.
    /// </summary>
    internal static System.Type ResolveType(object instance, System.Type declaredType)
    {
        if (declaredType == null || declaredType == typeof(object))
        {
            return instance.GetType();
        }
        {
            System.Type underlying = System.Nullable.GetUnderlyingType(declaredType);
            if (underlying != null)
            {
                return underlying;
            }
        }
        return declaredType;
    }

    /// <summary>
    /// A held ICollection reports zero whatever the limit; every other held value defers to the
    /// base count.
    /// </summary>
    internal override ulong GetCount(ulong limit)
    {
        if (this.GetValue() is System.Collections.ICollection)
        {
            return 0UL;
        }
        else
        {
            ulong count;
            count = base.GetCount(limit);
            return count;
        }
    }

    /// <summary>
    /// The as cast turns any non-ValueHolder argument into null, which the typed Equals answers
    /// with false.
    /// </summary>
    public override bool Equals(object other)
    {
        bool result;
        result = this.Equals(other as ValueHolder);
        return result;
    }

    public override bool Equals(ScriptValue2 other)
    {
        bool result;
        result = this.Equals((object)other as ValueHolder);
        return result;
    }

    /// <summary>
    /// The same reference is equal to itself; otherwise object.Equals compares the held values, so
    /// two holders both holding null are equal.
    /// </summary>
    public bool Equals(ValueHolder other)
    {
        if ((object)other == null)
        {
            return false;
        }
        else
        {
            ValueHolder self = this;
            if ((object)self == (object)other)
            {
                return true;
            }
            else
            {
                return object.Equals(this.GetValue(), other.GetValue());
            }
        }
    }

    /// <summary>
    /// A null held value hashes to 0.
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes only the held value, which keeps it consistent with Equals, since both ignore
        // valueType.
        return this.GetValue()?.GetHashCode() ?? 0;
    }
}

/// <summary>
/// Parses text that starts with one of two recognized prefixes into a name and a value, then stores
/// them in the shared definitions: the first prefix defines, the second redefines.
/// </summary>
internal sealed class PrefixHandler : LocalizedParser
{
    /// <summary>
    /// Checked in array order by FindPrefix, so if one prefix began with the other, the earlier
    /// entry would always win.
    /// </summary>
    private static readonly string[] prefixes = new string[] { StringDecoder2.GetString(1579454197), StringDecoder2.GetString(1579454084) };

    /// <summary>
    /// Returns the first prefix the text starts with, or null when none does;
    /// string.StartsWith(string) compares culture-sensitively.
    /// </summary>
    private static string FindPrefix(string text)
    {
        foreach (string prefix in prefixes)
        {
            if (text.StartsWith(prefix))
            {
                return prefix;
            }
        }
        return null;
    }

    public override bool CanParse(string text)
    {
        return FindPrefix(text) != null;
    }

    /// <summary>
    /// Expects CanParse to have matched first; with no matching prefix, prefix is null and reading
    /// its Length throws.
    /// </summary>
    public override ParseResult Parse(string text)
    {
        string prefix = FindPrefix(text);
        string rest = text.Substring(prefix.Length);
        // rest is passed by ref, so the second SplitArguments call works on what the first one
        // leaves; each call must produce exactly one argument, first the name and then the value.
        System.Collections.Generic.List<string> names = ArgumentParser.SplitArguments(ref rest, null);
        if (names.Count != 1)
        {
            throw new ParseException3(prefix + StringDecoder2.GetString(1579454097));
        }
        // The name's first character is dropped, so an empty name argument makes Substring throw.
        string name = names[0].Substring(1);
        {
            System.Collections.Generic.List<string> values = ArgumentParser.SplitArguments(ref rest, null);
            if (values.Count != 1)
            {
                throw new ParseException3(prefix + StringDecoder2.GetString(1579454131));
            }
            string value = values[0];
            // Compared against strings from the same GetString calls that fill prefixes, so
            // exactly one of these branches runs for any prefix FindPrefix returns.
            if (prefix == StringDecoder2.GetString(1579454197))
            {
                ArgumentParser.GetDefinitions().Define(name, value);
            }
            else if (prefix == StringDecoder2.GetString(1579454084))
            {
                ArgumentParser.GetDefinitions().Redefine(name, value);
            }
        }
        // Whatever follows the value is passed through TrimAfterMarker and kept as the remainder;
        // Parse itself always returns null.
        this.SetRemainder(LayoutUtils.TrimAfterMarker(rest));
        return null;
    }

    /// <summary>
    /// Registers this one instance under both prefixes; Dictionary.Add throws ArgumentException if
    /// either key is already present.
    /// </summary>
    internal override void Register(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers)
    {
        foreach (string prefix in prefixes)
        {
            parsers.Add(prefix, this);
        }
    }
}

/// <summary>
/// Walks page layout and keeps the current pen position, leaving the drawing to subclasses through
/// the abstract hooks.
/// </summary>
internal abstract class RendererBase : IDocumentWriter2
{
    protected DocumentContext2 document;
    /// <summary>
    /// Horizontal position; methods save it in a local and put it back by hand rather than through
    /// a history.
    /// </summary>
    protected int offsetX;
    /// <summary>
    /// Reset to the start of the current child list on each item in ProcessChildren, so hooks can
    /// read where the current line began.
    /// </summary>
    protected int lineStartX;
    /// <summary>
    /// Set only while RemovePage runs and null at all other times.
    /// </summary>
    protected LayoutNode9 currentPage;
    /// <summary>
    /// Set only while ProcessParts walks an area whose content id is 58, and cleared afterward.
    /// </summary>
    protected Margins8 currentItem;
    /// <summary>
    /// Holds the nesting level of the node ProcessLine is handling, and returns to 0 after each
    /// such node even if processing throws.
    /// </summary>
    protected int depth;
    /// <summary>
    /// Vertical position with Save and Restore, so nested steps can move it and hand the caller
    /// back its own value.
    /// </summary>
    protected ValueHistory offsetY = new ValueHistory(0);
    /// <summary>
    /// Starts as a separately built copy of the default style; ProcessItemCore replaces it for
    /// every item it handles.
    /// </summary>
    protected ITimingValues currentStyle = CutWrapper.Wrap(InternedKey.Create(9, StringDecoder2.GetString(1579517090)));
    /// <summary>
    /// This class only raises an existing top entry in ProcessChildren; entries get there through
    /// GetScopeStack or SetScopeStack.
    /// </summary>
    private System.Collections.Generic.Stack<int> scopeStack = new System.Collections.Generic.Stack<int>();
    protected static ITimingValues defaultStyle = CutWrapper.Wrap(InternedKey.Create(9, StringDecoder2.GetString(1579517090)));

    public RendererBase(DocumentContext2 document)
    {
        this.document = document;
    }

    public abstract void SetSettings(FontRegistry3 settings);

    public abstract string GetTitle();

    protected abstract void RenderText(AffineMatrix5 matrix, System.Drawing.RectangleF bounds);

    protected abstract void EndRender();

    protected abstract void RenderSpan(ItemLayout item);

    protected abstract void BeginNode(CounterNode node);

    protected System.Collections.Generic.Stack<int> GetScopeStack()
    {
        return this.scopeStack;
    }

    protected void SetScopeStack(System.Collections.Generic.Stack<int> scopeStack)
    {
        this.scopeStack = scopeStack;
    }

    public virtual DocumentContext2 GetSettings()
    {
        return this.document;
    }

    /// <summary>
    /// Only checks that a document is present, throwing InvalidOperationException if not; nothing
    /// is written to the stream at this level.
    /// </summary>
    public virtual void WriteTo(System.IO.Stream stream)
    {
        if (this.document == null)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579532802));
        }
    }

    public virtual void Save()
    {
    }

    public bool IsClosed()
    {
        return false;
    }

    public virtual void SetCulture(System.Globalization.CultureInfo culture)
    {
    }

    public virtual void AddElement(IIdentified element)
    {
    }

    protected LayoutNode9 GetContext()
    {
        return this.currentPage;
    }

    public void SetContext(LayoutNode9 page)
    {
    }

    /// <summary>
    /// Joins the text of the container's children and trims outer whitespace, so leading or
    /// trailing space placeholders disappear.
    /// </summary>
    protected string ExtractText(Container3 container)
    {
        System.Collections.Generic.List<CounterNode> nodes = container.GetChildren();
        return this.CollectText(nodes).Trim();
    }

    /// <summary>
    /// Command builders contribute their built text, child groups recurse, and every other node
    /// becomes one space; for example builder "ab", another node, then builder "c" give "ab c".
    /// </summary>
    private string CollectText(System.Collections.Generic.List<CounterNode> nodes)
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        for (int index = 0; index < nodes.Count; index++)
        {
            CounterNode node = nodes[index];
            if (node is CommandBuilder)
            {
                text.Append(((CommandBuilder)node).BuildText());
            }
            else if (node is ChildGroup)
            {
                text.Append(this.CollectText(((ChildGroup)node).GetChildren()));
            }
            else
            {
                text.Append(' ');
            }
        }
        return text.ToString();
    }

    public void AddContent(Container3 container)
    {
    }

    public virtual void AddContent(SourceItemList items)
    {
    }

    /// <summary>
    /// currentPage is cleared in finally, so GetContext returns the page only while its areas are
    /// walked, even when processing throws.
    /// </summary>
    public virtual void RemovePage(LayoutNode9 page)
    {
        this.currentPage = page;
        try
        {
            RegionShape2 region = page.GetStyleTree();
            this.ProcessTokens(region);
        }
        finally
        {
            this.currentPage = null;
        }
    }

    /// <summary>
    /// Visits areas 57, 61, 59, 56 and 58 in that order and skips any the region lacks; the hooks
    /// see areas in this order.
    /// </summary>
    protected void ProcessTokens(RegionShape2 region)
    {
        Margins8 area = region.GetArea(57);
        if (area != null)
        {
            this.ProcessArea(area);
        }
        area = region.GetArea(61);
        if (area != null)
        {
            this.ProcessArea(area);
        }
        area = region.GetArea(59);
        if (area != null)
        {
            this.ProcessArea(area);
        }
        area = region.GetArea(56);
        if (area != null)
        {
            this.ProcessArea(area);
        }
        area = region.GetArea(58);
        if (area != null)
        {
            this.ProcessArea(area);
        }
    }

    /// <summary>
    /// Both offsets go back to zero so each area is laid out from its own origin. A render scope
    /// opens with the content owner's matrix and the area bounds and closes with EndRender. Content
    /// with id 58 is cast to ContainerNode7 and walked part by part; any other content is treated
    /// as a plain child list.
    /// </summary>
    protected virtual void ProcessArea(Margins8 area)
    {
        this.offsetY.SetValue(0);
        this.offsetX = 0;
        ContentGroup2 content = area.GetElement();
        this.BeginArea(area);
        this.RenderText(content.GetOwner(), area.GetBounds());
        if (content.GetId() == 58)
        {
            this.currentItem = area;
            this.ProcessParts((ContainerNode7)content);
            this.currentItem = null;
        }
        else
        {
            this.ProcessSimple(content);
        }
        this.EndRender();
    }

    protected virtual void BeginArea(Margins8 area)
    {
    }

    protected void ProcessSimple(ContentGroup2 content)
    {
        this.ProcessChildren(null, content.GetChildren());
    }

    /// <summary>
    /// Handles up to four parts in fixed order: frame, list, rows, then sum, skipping any that are
    /// null; each part starts at the vertical offset the previous one left.
    /// </summary>
    protected void ProcessParts(ContainerNode7 container)
    {
        CompositeLengthNode frame = container.GetOrCreateAnnotations();
        if (frame != null)
        {
            this.ProcessFrame(frame);
        }
        NoOpVisitor3 list = container.GetOrCreateCache();
        if (list != null)
        {
            this.ProcessList(list);
        }
        LayerStack rows = container.GetChildren5();
        if (rows != null)
        {
            this.ProcessRows(rows);
        }
        SumTerm sum = container.GetOrCreateResources();
        if (sum != null)
        {
            this.ProcessSum(sum);
        }
    }

    protected virtual void ProcessList(NoOpVisitor3 list)
    {
        System.Collections.Generic.List<LayoutBox7> children = list.GetChildren();
        if (children != null)
        {
            this.ProcessChildren(null, children);
        }
    }

    /// <summary>
    /// The frame's child node is processed after the children, and only when the children list is
    /// non-null.
    /// </summary>
    protected virtual void ProcessFrame(CompositeLengthNode frame)
    {
        System.Collections.Generic.List<LayoutBox7> children = frame.GetChildren();
        if (children != null)
        {
            this.ProcessChildren(null, children);
            ItemLayout child = frame.GetChildNode();
            if (child != null)
            {
                this.ProcessItemCore(child);
            }
        }
    }

    /// <summary>
    /// offsetY advances by the sum's count even when it has no children; the operand is processed
    /// before the children, but only when children exist.
    /// </summary>
    protected virtual void ProcessSum(SumTerm sum)
    {
        this.offsetY.SetValue(this.offsetY.GetValue() + sum.GetCount());
        System.Collections.Generic.List<LayoutBox7> children = sum.GetChildren();
        if (children != null)
        {
            ItemLayout operand = sum.GetOperand();
            if (operand != null)
            {
                this.ProcessItemCore(operand);
            }
            this.ProcessChildren(null, children);
        }
    }

    /// <summary>
    /// Lays out each scope as a row; a negative order counts as 0. Even order places cells left to
    /// right from startX, advancing by each cell width plus rows.GetOffsetY(). Odd order first
    /// jumps right by the scope width plus that gap, then steps left before each cell. With startX
    /// 0, width 300, gap 10 and cells 100 and 80, even order puts them at 0 and 110, odd order at
    /// 200 and 110.
    /// </summary>
    protected virtual void ProcessRows(LayerStack rows)
    {
        PartitionSet scope = null;
        int order, scopeIndex, segmentIndex;
        SizeAccumulator cell;
        int rowY;
        System.Collections.Generic.List<PartitionSet> scopes = rows.GetScopes();
        this.offsetY.Save();
        rowY = this.offsetY.GetValue();
        int startX = this.offsetX;
        for (scopeIndex = 0; scopeIndex < scopes.Count; scopeIndex++)
        {
            scope = scopes[scopeIndex];
            order = scope.GetOrder();
            if (order < 0)
            {
                order = 0;
            }
            if ((order & 1) == 1)
            {
                this.offsetX += scope.GetWidth();
                this.offsetX += rows.GetOffsetY();
            }
            for (segmentIndex = 0; segmentIndex < scope.GetSegmentCount(); segmentIndex++)
            {
                cell = scope.GetSegment(segmentIndex);
                if (cell != null)
                {
                    // Every cell starts at the row top, so a cell that moves offsetY does not push
                    // down its neighbours; null cells are skipped without moving x.
                    this.offsetY.SetValue(rowY);
                    if ((order & 1) == 1)
                    {
                        this.offsetX -= cell.GetWidth();
                        this.offsetX -= rows.GetOffsetY();
                    }
                    this.ProcessCell(cell);
                    if ((order & 1) == 0)
                    {
                        this.offsetX += cell.GetWidth();
                        this.offsetX += rows.GetOffsetY();
                    }
                }
            }
            this.offsetX = startX;
            // The next row starts one capacity below this row's top, however far the cells moved,
            // and the final Restore returns offsetY to its value on entry.
            this.offsetY.SetValue(rowY + scope.GetCapacity());
            rowY = this.offsetY.GetValue();
        }
        this.offsetY.Restore();
    }

    protected virtual void ProcessCell(SizeAccumulator cell)
    {
        System.Collections.Generic.List<LayoutBox7> children = cell.GetChildren();
        if (children != null)
        {
            this.ProcessChildren(null, children);
        }
    }

    protected virtual void BeginItem(ItemLayout item)
    {
    }

    /// <summary>
    /// Level-2 boxes open their own render scope: their children are laid out from a zero origin
    /// inside the owner's matrix, and both offsets return afterward without advancing. Other boxes
    /// lay out children at the current position, restore it, then advance offsetY by the box's
    /// total height.
    /// </summary>
    protected virtual void ProcessBox(PositionedElement5 box, System.Collections.Generic.List<LayoutBox7> children)
    {
        int savedX;
        System.Drawing.RectangleF bounds;
        AffineMatrix5 owner;
        if (box.GetLevel() == 2)
        {
            savedX = this.offsetX;
            this.offsetY.Save();
            // RectangleF.Empty goes to RenderText when the box is not clipped; a clipped box gets
            // its own size at the current position.
            bounds = System.Drawing.RectangleF.Empty;
            if (box.IsClipped())
            {
                bounds = new System.Drawing.RectangleF((float)savedX, (float)this.offsetY.GetValue(), (float)box.GetWidth(), (float)box.GetHeight());
            }
            owner = box.Owner();
            this.offsetX = 0;
            this.offsetY.SetValue(0);
            this.RenderText(owner, bounds);
            this.BeginItem(box);
            this.ProcessChildren(box, children);
            this.EndRender();
            this.offsetX = savedX;
            this.offsetY.Restore();
            return;
        }
        int startX = this.offsetX;
        this.offsetY.Save();
        this.BeginItem(box);
        this.ProcessChildren(box, children);
        this.offsetX = startX;
        this.offsetY.Restore();
        this.offsetY.SetValue(this.offsetY.GetValue() + box.ComputeTotalHeight());
    }

    /// <summary>
    /// Lays out a mixed list of items and lines, each starting from the same x. lastX and lastY
    /// remember where the previous flowing item or line began. Level-5 items use them: locked
    /// hidden ones go back to lastX, and selected focused ones are drawn at lastY without moving
    /// the flow.
    /// </summary>
    protected virtual void ProcessChildren(ItemLayout parent, System.Collections.Generic.List<LayoutBox7> children)
    {
        int index;
        object entry;
        int lastX, lastY, innerX;
        int startX = this.offsetX;
        // The parent's outer spacing moves the list down unless the parent's Slot32 flag is set.
        if (parent != null && !parent.GetBoolProperty(TypeRegistry5.Slot32))
        {
            this.offsetY.SetValue(this.offsetY.GetValue() + parent.GetOuterSpacing());
        }
        lastX = this.offsetX;
        lastY = this.offsetY.GetValue();
        innerX = this.offsetX;
        this.lineStartX = this.offsetX;
        for (index = 0; index < children.Count; index++)
        {
            entry = children[index];
            if (entry is ItemLayout item)
            {
                this.offsetX = innerX;
                this.offsetX += item.GetOrder3();
                this.lineStartX = innerX;
                if (item.GetLevel() == 5 && item.IsLocked() && item.IsHidden2())
                {
                    this.offsetX = lastX;
                }
                if (item.GetLevel() == 5 && item.IsSelected2() && item.IsFocused2())
                {
                    this.offsetY.Save();
                    this.offsetY.SetValue(lastY);
                    this.ProcessItemCore(item);
                    this.offsetY.Restore();
                }
                else
                {
                    this.ProcessItemCore(item);
                }
                this.lineStartX = innerX;
                // Items of level 5, 2 or 3 leave lastX and lastY alone, so a later level-5 item
                // lines up with the last item of another level or the last line.
                if (item.GetLevel() != 5 && item.GetLevel() != 2 && item.GetLevel() != 3)
                {
                    lastY = this.offsetY.GetValue();
                    lastX = this.offsetX;
                }
            }
            else if (entry is Container3 line)
            {
                if (parent != null)
                {
                    int startSpacing = parent.GetStartSpacing();
                    this.offsetX += parent.GetFirstCount() - startSpacing;
                }
                // Raises the top of the scope stack to the largest line position met so far; an
                // empty stack is left untouched.
                if (this.scopeStack.Count > 0)
                {
                    int top = this.scopeStack.Pop();
                    this.scopeStack.Push(System.Math.Max(top, line.Position()));
                }
                this.offsetX += line.Position();
                this.ProcessLine(line);
                lastY = this.offsetY.GetValue();
                lastX = this.offsetX;
                this.offsetY.SetValue(this.offsetY.GetValue() + line.ComputeTotalHeight());
            }
            this.offsetX = startX;
        }
    }

    /// <summary>
    /// Sets currentStyle from the item's Slot43 property, or the default style, before anything
    /// else, so the hooks always see the style of the item in hand.
    /// </summary>
    protected virtual void ProcessItemCore(ItemLayout item)
    {
        ITimingValues style = (ITimingValues)item.GetProperty(TypeRegistry5.Slot43);
        if (style != null)
        {
            this.currentStyle = style;
        }
        else
        {
            this.currentStyle = defaultStyle;
        }
        System.Collections.Generic.List<LayoutBox7> children = item.GetChildren();
        if (item is PositionedElement5 box)
        {
            if (children != null)
            {
                this.ProcessBox(box, children);
                return;
            }
            // A positioned element without children still advances offsetY by its height;
            // BeginItem is skipped when its frame count is 57.
            if (item.GetFrameCount() != 57)
            {
                this.BeginItem(item);
            }
            this.offsetY.SetValue(this.offsetY.GetValue() + item.ComputeTotalHeight());
            return;
        }
        // Items flagged with Slot31 go only to RenderSpan and move neither offset.
        if (item.GetBoolProperty(TypeRegistry5.Slot31))
        {
            this.RenderSpan(item);
            return;
        }
        int startX = this.offsetX;
        this.offsetY.Save();
        this.offsetX += item.GetDepth();
        this.offsetY.SetValue(this.offsetY.GetValue() + item.GetOrder2());
        this.offsetY.SetValue(this.offsetY.GetValue() + item.GetHeaderExtent());
        this.BeginItem(item);
        if (children != null)
        {
            this.ProcessChildren(item, children);
        }
        // Level-2 items restore offsetY without adding their height, and offsetX keeps the depth
        // indent plus anything the children left.
        if (item.GetLevel() == 2)
        {
            this.offsetY.Restore();
            return;
        }
        this.offsetX = startX;
        this.offsetY.Restore();
        this.offsetY.SetValue(this.offsetY.GetValue() + item.ComputeTotalHeight());
    }

    /// <summary>
    /// Moves down by the header extent for the duration of the line. Negative or even order starts
    /// at the start inset; odd order starts at the end inset and is pulled left by any overflow.
    /// For example, nodes 60 and 50 wide on a 100-wide line overflow by 10.
    /// </summary>
    protected virtual void ProcessLine(Container3 line)
    {
        int index;
        CounterNode node;
        System.Collections.Generic.List<CounterNode> nodes = line.GetChildren();
        this.offsetY.Save();
        this.offsetY.SetValue(this.offsetY.GetValue() + line.GetHeaderExtent());
        int order = line.GetOrder();
        if (order >= 0)
        {
            if ((order & 1) == 0)
            {
                this.offsetX += line.GetStartInset();
            }
            else
            {
                this.offsetX += line.GetEndInset();
                int overflow = ComputeOverflow(line);
                if (overflow > 0)
                {
                    this.offsetX -= overflow;
                }
            }
        }
        else
        {
            this.offsetX += line.GetStartInset();
        }
        int count = nodes.Count;
        for (index = 0; index < count; index++)
        {
            node = nodes[index];
            // Nodes with a nonzero nesting level expose it through depth while they are processed,
            // and depth goes back to 0 in finally.
            if (node.NestingLevel != 0)
            {
                this.depth = node.NestingLevel;
                try
                {
                    this.ProcessNode(node);
                }
                finally
                {
                    this.depth = 0;
                }
            }
            else
            {
                this.ProcessNode(node);
            }
        }
        this.offsetY.Restore();
    }

    /// <summary>
    /// Total node width minus line width; the result is negative or zero when the nodes fit, and
    /// the caller then ignores it.
    /// </summary>
    private static int ComputeOverflow(Container3 line)
    {
        System.Collections.Generic.List<CounterNode> nodes = line.GetChildren();
        int total = 0;
        for (int index = 0, count = nodes.Count; index < count; index++)
        {
            CounterNode node = nodes[index];
            total += node.GetWidth();
        }
        return total - line.GetWidth();
    }

    /// <summary>
    /// Tests the runtime type in the order shown and the first match wins; a node of none of these
    /// types is skipped and does not move offsetX.
    /// </summary>
    protected virtual void ProcessNode(CounterNode node)
    {
        if (node is CommandBuilder)
        {
            this.ProcessGroup((CommandBuilder)node);
            return;
        }
        if (node is ValueSink)
        {
            this.ProcessBreak((ValueSink)node);
            return;
        }
        if (node is Glyph)
        {
            this.ProcessTab((Glyph)node);
            return;
        }
        if (node is ChildGroup)
        {
            this.ProcessChildGroup((ChildGroup)node);
            return;
        }
        if (node is ElementWrapper3)
        {
            this.ProcessWrapper((ElementWrapper3)node);
            return;
        }
        if (node is StructNode)
        {
            this.ProcessMarker((StructNode)node);
            return;
        }
        if (node is LayoutBlock3)
        {
            this.ProcessFloat((LayoutBlock3)node);
            return;
        }
        if (node is PrintSettings)
        {
            this.ProcessSpacer((PrintSettings)node);
        }
    }

    protected virtual void ProcessMarker(StructNode marker)
    {
        this.BeginNode(marker);
        this.offsetX += marker.ComputeTotalWidth();
    }

    protected virtual void ProcessSpacer(PrintSettings spacer)
    {
        this.offsetX += spacer.ComputeTotalWidth();
    }

    /// <summary>
    /// After the children, offsetX is set from the group's own total width, so however the children
    /// moved it, the next node starts just past the group.
    /// </summary>
    protected virtual void ProcessGroup(CommandBuilder group)
    {
        System.Collections.Generic.List<CounterNode> nodes = group.GetChildren();
        int startX = this.offsetX;
        for (int index = 0, count = nodes.Count; index < count; index++)
        {
            CounterNode node = nodes[index];
            this.ProcessNode(node);
        }
        this.offsetX = startX + group.ComputeTotalWidth();
    }

    protected virtual void ProcessBreak(ValueSink lineBreak)
    {
        this.offsetX += lineBreak.ComputeTotalWidth();
    }

    protected virtual void ProcessTab(Glyph tab)
    {
        this.offsetX += tab.ComputeTotalWidth();
    }

    /// <summary>
    /// BeginNode sees the group before any offset changes. Children are placed after the threshold,
    /// start spacing and leading inset horizontally, and offset plus level vertically. The group
    /// then advances x by its total width and restores y.
    /// </summary>
    protected virtual void ProcessChildGroup(ChildGroup group)
    {
        System.Collections.Generic.List<CounterNode> nodes = group.GetChildren();
        this.BeginNode(group);
        int startX = this.offsetX;
        this.offsetY.Save();
        this.offsetX += group.GetThreshold();
        this.offsetY.SetValue(this.offsetY.GetValue() + group.GetOffset());
        this.offsetX += group.GetStartSpacing() + group.GetLeadingInset();
        this.offsetY.SetValue(this.offsetY.GetValue() + group.GetLevel());
        int count = nodes.Count;
        for (int index = 0; index < count; index++)
        {
            CounterNode node = nodes[index];
            this.ProcessNode(node);
        }
        this.offsetX = startX + group.ComputeTotalWidth();
        this.offsetY.Restore();
    }

    /// <summary>
    /// offsetY is restored after the element, but offsetX keeps the start spacing plus whatever
    /// ProcessItemCore leaves.
    /// </summary>
    protected virtual void ProcessWrapper(ElementWrapper3 wrapper)
    {
        this.BeginNode(wrapper);
        this.offsetX += wrapper.GetStartSpacing();
        this.offsetY.Save();
        this.offsetY.SetValue(this.offsetY.GetValue() + wrapper.GetLevel());
        this.ProcessItemCore(wrapper.GetElement());
        this.offsetY.Restore();
    }

    /// <summary>
    /// Images and XmlDocumentHolder content get the block's bounds without inset or vertical
    /// spacing, while other content is moved down by header extent plus primary spacing and right
    /// by the inset. Afterward the inset is taken back, so offsetX ends at the block's total width
    /// plus any move made by the content. Content of other types draws nothing.
    /// </summary>
    protected virtual void ProcessFloat(LayoutBlock3 block)
    {
        LayoutBox7 content = block.GetParent3();
        this.offsetY.Save();
        this.offsetY.SetValue(this.offsetY.GetValue() + block.GetLevel());
        System.Drawing.RectangleF bounds = block.GetBounds7();
        int inset = block.GetStartSpacing() + block.GetLeadingInset();
        bool isGraphic = content is ImageNode || content is XmlDocumentHolder;
        if (!isGraphic)
        {
            this.offsetY.SetValue(this.offsetY.GetValue() + (block.GetHeaderExtent() + block.GetPrimarySpacing()));
            this.offsetX += inset;
        }
        if (content is ImageNode)
        {
            this.DrawImage((ImageNode)content, bounds);
        }
        else if (content is RunContainer)
        {
            this.ProcessRun((RunContainer)content);
        }
        else if (content is XmlDocumentHolder)
        {
            this.DrawShape((XmlDocumentHolder)content, bounds);
        }
        else if (content is ElementWrapper3)
        {
            this.ProcessWrapper((ElementWrapper3)content);
        }
        this.offsetX += block.ComputeTotalWidth();
        if (!isGraphic)
        {
            this.offsetX -= inset;
        }
        this.offsetY.Restore();
    }

    public virtual void DrawImage(ImageNode image, System.Drawing.RectangleF bounds)
    {
    }

    /// <summary>
    /// Lays out the run's elements as a child list and then returns both offsets to their values on
    /// entry.
    /// </summary>
    public virtual void ProcessRun(RunContainer run)
    {
        int startX = this.offsetX;
        this.offsetY.Save();
        System.Collections.Generic.List<LayoutBox7> elements = run.GetElements();
        this.ProcessChildren(null, elements);
        this.offsetX = startX;
        this.offsetY.Restore();
    }

    public virtual void DrawShape(XmlDocumentHolder shape, System.Drawing.RectangleF bounds)
    {
    }

    /// <summary>
    /// Divides the translation components, Elements 4 and 5, by 1000 and keeps the linear part; an
    /// offset of 2500 becomes 2.5. Matrix.Elements returns a copy, so the argument matrix stays
    /// unchanged.
    /// </summary>
    protected System.Drawing.Drawing2D.Matrix ScaleDown(System.Drawing.Drawing2D.Matrix matrix)
    {
        float[] elements = matrix.Elements;
        elements[4] = elements[4] / 1000f;
        elements[5] = elements[5] / 1000f;
        return new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Multiplies the translation components by 1000 and rounds to whole numbers; an offset of
    /// 0.0123456 becomes 12.
    /// </summary>
    protected System.Drawing.Drawing2D.Matrix ScaleUp(System.Drawing.Drawing2D.Matrix matrix)
    {
        float[] elements = matrix.Elements;
        elements[4] = (float)System.Math.Round((double)(elements[4] * 1000f));
        elements[5] = (float)System.Math.Round((double)(elements[5] * 1000f));
        return new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }
}

internal sealed partial class LookupNode : DynamicMemberBase
{
    /// <summary>
    /// Passes this instance and the optional value to the base Initialize.
    /// </summary>
    public LookupNode(OptionalValue<int> value)
    {
        Initialize(this, value);
    }

    public object Lookup(ByteBuffer source, int sourceIndex, ByteBuffer target, int targetIndex)
    {
        return null;
    }

    public void Reset()
    {
    }

    /// <summary>
    /// The two known ids each get a TargetMethodBinding, matched by id alone, with name and the
    /// flag arguments not consulted; any other id goes to the base lookup.
    /// </summary>
    public override object GetFlags(string name, int id, bool isStatic, bool ignoreCase, bool throwOnMissing)
    {
        if (id == 1214453688)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);
        }
        else if (id == 1275922997)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580919282), 1275922997);
        }
        else
        {
            return base.GetFlags(name, id, isStatic, ignoreCase, throwOnMissing);
        }
    }

    /// <summary>
    /// The first id calls Reset and returns null. The second expects four arguments: a ByteBuffer,
    /// an index, a ByteBuffer and an index, with the indexes converted by StringOps.ToInt32 and the
    /// buffers cast directly. Any other id is handled by the base Invoke.
    /// </summary>
    public override object Invoke(string name, int id, object[] arguments)
    {
        if (id == 1214453688)
        {
            this.Reset();
            return null;
        }
        else if (id == 1275922997)
        {
            return this.Lookup((ByteBuffer)arguments[0], StringOps.ToInt32(arguments[1]), (ByteBuffer)arguments[2], StringOps.ToInt32(arguments[3]));
        }
        else
        {
            return base.Invoke(name, id, arguments);
        }
    }
}
