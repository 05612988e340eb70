/*
 * Collects independent helpers that share no state except the static keyword table built once for
 * the keyword property. ShapeConverter3 copies one dictionary-backed node into another: it copies
 * entries, gives appearance data fresh indirect objects, and pulls one inherited entry down from
 * the nearest ancestor that has it. It then overwrites the node's rectangle. ReaderExtensions
 * reads typed items from a DeserializeContext and throws once the input is used up. The other
 * types format path points, parse and print comma-separated float lists, read and write a
 * count-prefixed record, match glyph segments at the current position, or carry a text fragment
 * through an event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class KeywordValueProperty : ColorKeywordBase
{
    /// <summary>
    /// Filled once by the static constructor and handed out by GetKeywordMap for base-class keyword
    /// lookup; it is shared by every instance.
    /// </summary>
    private static Registry2<CssValue> keywordMap;

    static KeywordValueProperty()
    {
        keywordMap = new Registry2<CssValue>();
        keywordMap.Register(StringTable5.Lookup(-844740210), Registry6.Defaults.Auto);
        keywordMap.Register(StringTable5.Lookup(-844987301), Registry6.Defaults.Over);
        keywordMap.Register(StringTable5.Lookup(-844987305), Registry6.Defaults.Under);
        keywordMap.Register(StringTable5.Lookup(-844736838), Registry6.Defaults.Left);
        keywordMap.Register(StringTable5.Lookup(-844726658), Registry6.Defaults.Right);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844951668);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetValueType()
    {
        return ValueKind3.KeywordList;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInheritable()
    {
        return true;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.Auto;
    }

    public override Registry2<CssValue> GetKeywordMap()
    {
        return keywordMap;
    }

    /// <summary>
    /// Splits the token into an expression and resolves each part through the base class, keeping
    /// the parts in input order. Auto must stand alone, and at most one Left/Right keyword and at
    /// most one other value are allowed. For example "over right" gives the list [over, right],
    /// "left right" throws at right, and "auto over" throws at auto because the count is 2.
    /// </summary>
    public override CssValue ResolveValue(Token4 token, ParseContext context)
    {
        CssValue value;
        System.Collections.Generic.IList<Token4> tokens = ExpressionParser3.expr(token);
        System.Collections.Generic.IList<CssValue> values = new System.Collections.Generic.List<CssValue>();
        bool hasSideKeyword = false;
        bool hasOtherKeyword = false;
        foreach (Token4 item in tokens)
        {
            value = base.ResolveValue(item, context);
            if (value == Registry6.Defaults.Auto)
            {
                // Auto is only valid as the sole token, whatever position it appears in.
                if (tokens.Count != 1)
                {
                    throw ParseErrors.InvalidValue(value.CSSText);
                }

                return value;
            }

            if (value == Registry6.Defaults.Left || value == Registry6.Defaults.Right)
            {
                if (hasSideKeyword)
                {
                    throw ParseErrors.InvalidValue(value.CSSText);
                }

                hasSideKeyword = true;
            }
            else
            {
                // Any other resolved value, Over, Under or anything else the base accepts, counts
                // against this second flag.
                if (hasOtherKeyword)
                {
                    throw ParseErrors.InvalidValue(value.CSSText);
                }

                hasOtherKeyword = true;
            }

            values.Add(value);
        }

        return new ValueList((System.Collections.Generic.IEnumerable<CssValue>)values);
    }
}

internal sealed class RangedValue : NameBase3
{
    private int value;

    public RangedValue(int value) : base(5, 20)
    {
        this.value = value;
    }

    public int GetValue()
    {
        return value;
    }
}

internal sealed partial class PointMeasure : StreamContainer
{
    private SizeCalculator x;
    private SizeCalculator y;

    /// <summary>
    /// Reads X then Y from the same stream in sequence, so the order of these two constructions
    /// sets which stored value becomes X.
    /// </summary>
    public override void WriteContent()
    {
        x = new SizeCalculator(GetStream(), GetContext());
        y = new SizeCalculator(GetStream(), GetContext());
    }

    public override int GetLength()
    {
        // A point holds two sizes of equal width, so the length is twice one size's byte count.
        return SizeCalculator.CountBytes(GetContext()) * 2;
    }

    /// <summary>
    /// Measures the byte length for a source without a stream, by building a throwaway instance and
    /// asking its length.
    /// </summary>
    public static int ComputeValue(ByteSource2 source)
    {
        System.IO.Stream stream = null;
        return new PointMeasure(stream, source, false).GetLength();
    }

    public SizeCalculator GetX()
    {
        return x;
    }

    public SizeCalculator GetY()
    {
        return y;
    }

    /// <summary>
    /// Converts both coordinates from the calculators' sizes to float, X from the first value read
    /// and Y from the second.
    /// </summary>
    public System.Drawing.PointF ToPointF()
    {
        float pointX = (float)GetX().GetSize();
        return new System.Drawing.PointF(pointX, (float)GetY().GetSize());
    }
}

internal static class ReaderExtensions
{
    /// <summary>
    /// Advances the reader only when the current item is of type T; on a type mismatch the position
    /// is left as it was.
    /// </summary>
    public static bool TryConsume<T>(this DeserializeContext reader, out T item) where T : ChainItem
    {
        if (!TryPeek<T>(reader, out item))
        {
            return false;
        }

        reader.MoveNext();
        return true;
    }

    /// <summary>
    /// Returns the current item as T without moving the reader, or throws an
    /// UnexpectedTokenException naming the expected type. When an item is present, the message also
    /// names its actual type and its line and column.
    /// </summary>
    public static T Consume<T>(this DeserializeContext reader) where T : ChainItem
    {
        T item;
        if (!TryPeek<T>(reader, out item))
        {
            ChainItem current = reader.GetCurrent();
            if (current == null)
            {
                throw new UnexpectedTokenException(string.Format(StringTable5.Lookup(-843752072),
                    typeof(T).Name));
            }

            throw new UnexpectedTokenException(current.GetLine(), current.GetColumn(),
                string.Format(StringTable5.Lookup(-843752155), typeof(T).Name, current.GetType().Name, current.GetLine()));
        }

        return item;
    }

    public static bool TryPeek<T>(this DeserializeContext reader, out T item) where T : ChainItem
    {
        // Pulls the first item on demand when nothing is current yet. If no item can be read, this
        // throws instead of returning false, so every method here throws at end of input.
        if (reader.GetCurrent() == null && !reader.MoveNext())
        {
            throw new System.IO.EndOfStreamException();
        }

        T current = reader.GetCurrent() as T;
        if (current == null)
        {
            item = default(T);
            return false;
        }

        item = current;
        return true;
    }

    /// <summary>
    /// Returns null, the default for a ChainItem type, when the current item is not a T, and
    /// consumes it when it is.
    /// </summary>
    public static T ConsumeOrDefault<T>(this DeserializeContext reader) where T : ChainItem
    {
        T item;
        if (TryConsume<T>(reader, out item))
        {
            return item;
        }

        return default(T);
    }

    public static T PeekOrDefault<T>(this DeserializeContext reader) where T : ChainItem
    {
        T item;
        if (TryPeek<T>(reader, out item))
        {
            return item;
        }

        return default(T);
    }

    public static bool TryPeek<T>(this DeserializeContext reader) where T : ChainItem
    {
        T item;
        return TryPeek<T>(reader, out item);
    }
}

internal static class ShapeConverter3
{
    /// <summary>
    /// The copier is created on demand when none is passed, so a caller copying many nodes can
    /// share one copier. Copying, inheritance and the rectangle only run when the source is a
    /// dictionary. Inheritance has to follow the entry copy, because it checks the source for an
    /// entry that the copy step may already have brought over.
    /// </summary>
    internal static void ConvertElement(IQueryNode sourceNode, IFlowNode target, ObjectCopier copier, DraneZo.Rectangle rect, INodeContainer container)
    {
        IFlowNode source = sourceNode;
        if (copier == null)
        {
            copier = new ObjectCopier(container);
        }

        copier.BeginCopy(source.GetStyle(), source.GetDepth(), source.GetIndex(), target);
        INamedNodeCollection entries = source.AsDictionary();
        if (entries != null)
        {
            CopyEntries(target, copier, entries);
            InheritAttribute(source, target.AsDictionary(), copier);
            SetRectangle(target, rect);
        }
    }

    private static void SetRectangle(IFlowNode node, DraneZo.Rectangle rect)
    {
        INamedNodeCollection entries = node.AsDictionary();
        string key = StringTable5.Lookup(-845035635);
        // The rectangle is written as a four-number array in lower-left X, lower-left Y,
        // upper-right X, upper-right Y order, replacing any copied value under that key.
        PdfObject[] values = new PdfObject[4];
        values[0] = new PdfNumber(rect.LowerLeftX);
        values[1] = new PdfNumber(rect.LowerLeftY);
        values[2] = new PdfNumber(rect.UpperRightX);
        values[3] = new PdfNumber(rect.UpperRightY);
        entries.Set(key, (PdfObject)new PdfArray2((INodeContainer)node, values));
    }

    private static void CopyEntries(IFlowNode target, ObjectCopier copier, INamedNodeCollection source)
    {
        if (source == null)
        {
            return;
        }

        foreach (string key in source.Keys())
        {
            // This key links to the parent and is skipped; InheritAttribute walks it instead of
            // copying it.
            if (key == StringTable5.Lookup(-845035902))
            {
                continue;
            }

            if (key != StringTable5.Lookup(-844735383))
            {
                // In a shallow copy the appearance entry gets special handling so its streams
                // become new indirect objects owned by the target. In a deep copy it goes through
                // CopyEntry, which copies it deeply.
                if (!copier.IsDeepCopy() && key == StringTable5.Lookup(-845083830))
                {
                    CopyAppearanceEntry(target, copier, source, key);
                    continue;
                }

                CopyEntry(target, copier, source, key);
            }
        }
    }

    private static void CopyEntry(IFlowNode target, ObjectCopier copier, INamedNodeCollection source, string key)
    {
        INamedNodeCollection entries = target.AsDictionary();
        PdfObject value = source[key];
        // Two keys are always copied deeply, the inheritable entry and the appearance entry, even
        // when the copier itself is shallow.
        bool deep = key == StringTable5.Lookup(-845047438) || key == StringTable5.Lookup(-845083830);
        entries.Set(key, copier.Copy(value, deep));
    }

    /// <summary>
    /// Chooses by the value's shape: a single appearance, an array that may hold appearances, or
    /// any other value copied as is.
    /// </summary>
    private static void CopyAppearanceEntry(IFlowNode target, ObjectCopier copier, INamedNodeCollection source, string key)
    {
        if (source[key].AsAppearance() != null)
        {
            CopyAppearanceStream(target, copier, source, key);
            return;
        }

        if (source[key].AsArray() != null)
        {
            CopyAppearanceArray(target, copier, source, key);
            return;
        }

        target.AsDictionary().Set(key, copier.Copy(source[key]));
    }

    private static void CopyAppearanceArray(IFlowNode target, ObjectCopier copier, INamedNodeCollection source, string key)
    {
        IItemList3 list = new PdfArray2((INodeContainer)target);
        foreach (PdfObject item in source[key].AsArray())
        {
            if (item.AsAppearance() == null)
            {
                list.Append(copier.Copy(item));
                continue;
            }

            Appearance appearance = new ItemWrapper((INodeContainer)target);
            // Each appearance in the array gets a new indirect object with the next free object
            // number and generation 0. It is appended first and filled afterwards by CopyInto, so
            // the array keeps the source order.
            IFlowNode reference = PdfObjectFactory.CreateIndirect((INodeContainer)target, target.GetStyle().GetNextObjectNumber(), 0,
                (PdfObject)appearance);
            list.Append((PdfObject)reference);
            copier.CopyInto(item.AsAppearance(), reference.AsAppearance());
        }

        target.AsDictionary().Set(key, (PdfObject)list);
    }

    private static void CopyAppearanceStream(IFlowNode target, ObjectCopier copier, INamedNodeCollection source, string key)
    {
        Appearance appearance = null;
        // Reuses an appearance the target already holds under this key, so existing content is
        // copied into rather than replaced by a new object.
        if (target.AsDictionary().Contains(key) && target.AsDictionary()[key].AsAppearance() != null)
        {
            appearance = target.AsDictionary()[key].AsAppearance();
        }
        else
        {
            appearance = new ItemWrapper((INodeContainer)target);
            IFlowNode reference = PdfObjectFactory.CreateIndirect((INodeContainer)target, target.GetStyle().GetNextObjectNumber(), 0,
                (PdfObject)appearance);
            target.AsDictionary().Set(key, (PdfObject)reference);
        }

        copier.CopyInto(source[key].AsAppearance(), appearance);
    }

    /// <summary>
    /// Merges source into target in place. Keys only in target are kept, keys only in source are
    /// added, nested dictionaries are merged recursively, and on any other conflict the source
    /// value wins. Example: source {A:1, B:{x:1}} and target {B:{y:2}, C:3} give target {A:1,
    /// B:{x:1, y:2}, C:3}.
    /// </summary>
    private static void MergeDictionaries(INamedNodeCollection source, INamedNodeCollection target)
    {
        foreach (string key in source.Keys())
        {
            PdfObject value = source[key];
            if (!target.Contains(key))
            {
                target.Add(key, value);
                continue;
            }

            PdfObject existing = target[key];
            if (value.IsDictionary() && existing.IsDictionary())
            {
                MergeDictionaries(value as INamedNodeCollection, existing as INamedNodeCollection);
                continue;
            }

            target.Set(key, value);
        }
    }

    /// <summary>
    /// Returns false both when the key is absent and when its value is not a dictionary. In the
    /// first case result stays null.
    /// </summary>
    private static bool TryGetDictionary(INamedNodeCollection entries, string key, out INamedNodeCollection result)
    {
        result = null;
        if (!entries.Contains(key))
        {
            return false;
        }

        result = entries[key].AsDictionary();
        return result != null;
    }

    /// <summary>
    /// Runs only when the source lacks the inheritable entry itself. It follows the parent links
    /// upward and deep-copies the entry from the first ancestor that has one. The loop ends when a
    /// link is missing or does not lead to a dictionary, leaving inherited null.
    /// </summary>
    private static void InheritAttribute(IFlowNode source, INamedNodeCollection target, ObjectCopier copier)
    {
        INamedNodeCollection entries = source.AsDictionary();
        if (!entries.Contains(StringTable5.Lookup(-845047438)))
        {
            PdfObject inherited = null;
            while (TryGetDictionary(entries, StringTable5.Lookup(-845035902), out entries))
            {
                if (entries.Contains(StringTable5.Lookup(-845047438)))
                {
                    inherited = copier.Copy(entries[StringTable5.Lookup(-845047438)], true);
                    break;
                }
            }

            if (inherited != null)
            {
                MergeInheritedAttribute(inherited, target);
            }
        }
    }

    /// <summary>
    /// When the target already has the entry, the two dictionaries are merged and the incoming
    /// value wins on conflicting keys. Otherwise the value is added as it is.
    /// </summary>
    internal static void MergeInheritedAttribute(PdfObject value, INamedNodeCollection target)
    {
        if (target.Contains(StringTable5.Lookup(-845047438)))
        {
            MergeDictionaries(value.AsDictionary(), target[StringTable5.Lookup(-845047438)].AsDictionary());
            return;
        }

        target.Add(StringTable5.Lookup(-845047438), value);
    }
}

internal sealed class ContextFactory3 : FactoryBase4<StateFrame, StateData, Point2>
{
    protected override StateData CreateEmptyState()
    {
        return new StateData();
    }

    protected override StateFrame CreateState(StateData state, System.Func<StateData, StateData> transform)
    {
        return new StateFrame(state, transform);
    }
}

internal sealed class PathSegmentFormatter8 : TypedSerializerBase<AbsolutePoint>
{
    /// <summary>
    /// Argument 0 is the comma separator, so the format string can place it between the segment
    /// letter and the two float coordinates.
    /// </summary>
    public override string Serialize(AbsolutePoint point, FormatProvider provider)
    {
        string format = StringTable5.Lookup(-844913230);
        object[] args = new object[4];
        args[0] = ',';
        args[1] = point.PathSegTypeAsLetter;
        args[2] = ConverterRegistry.FormatValue<float>(point.X);
        args[3] = ConverterRegistry.FormatValue<float>(point.Y);
        return string.Format(format, args);
    }
}

internal abstract class FactoryBase3<T> : ResolverBase
{
    protected abstract T ResolveTyped(IRenderContext3 context, string name);

    /// <summary>
    /// Forwards the untyped call to the typed resolver and boxes the result as object.
    /// </summary>
    public override object Resolve(IRenderContext3 context, string name)
    {
        return ResolveTyped(context, name);
    }

    public override object Resolve(IRenderingSession session, IRenderContext3 context, string name)
    {
        return ResolveTyped(session, context, name);
    }

    /// <summary>
    /// Subclasses that do not override this overload throw ArgumentException, so only the
    /// session-free path works by default.
    /// </summary>
    protected virtual T ResolveTyped(IRenderingSession session, IRenderContext3 context, string name)
    {
        throw new System.ArgumentException(StringTable5.Lookup(-844915909));
    }
}

internal sealed class FloatListAttribute : ValueBase3
{
    private float[] values;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844203817);
    }

    public float[] GetValues()
    {
        return values;
    }

    public void SetValues(float[] values)
    {
        this.values = values;
    }

    /// <summary>
    /// Drops the first two characters, then splits the rest with the tokenizer. The array is sized
    /// from the token count before any parsing. Text of two characters or fewer leaves the existing
    /// values untouched. A token that is not a valid float makes float.Parse throw. The return
    /// value is always 0.
    /// </summary>
    public override int ParseValue(string text)
    {
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            values = new float[tokenizer.CountTokens()];
            int index = 0;
            while (tokenizer.HasMoreTokens())
            {
                values[index++] = float.Parse(tokenizer.NextToken(), ValueBase3.NumberFormat);
            }
        }

        return 0;
    }

    public override void WriteTo(RenderContext2 context)
    {
        // The setting is disabled every time, even when there are no values to pass on.
        context.GetSettings().SetEnabled(false);
        if (values != null)
        {
            context.GetSettings().SetFloats(values);
        }
    }

    /// <summary>
    /// Writes the name, then each formatted value followed by a comma. The last comma is removed
    /// and a semicolon ends the text; for two values this gives the name, the two numbers separated
    /// by one comma, then ';'.
    /// </summary>
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable5.Lookup(-844203817));
        if (values != null)
        {
            foreach (float value in GetValues())
            {
                builder.Append(FormatNumber(value, null));
                builder.Append(',');
            }

            if (values.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
        }

        builder.Append(';');
        return builder.ToString();
    }
}

internal sealed class ChunkRecord2 : RecordBase
{
    private ushort count;
    private ContentBlock3 content = new ContentBlock3();

    public ChunkRecord2()
    {
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // The count is read before the content and handed to it first, so the block knows how many
        // entries to read; writing keeps the same count-then-content order.
        count = reader.ReadUInt16();
        content.SetCount(count);
        content.Read(reader);
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(count);
        content.Write(writer);
    }
}

internal class DefaultValueProvider : IntSetBase
{
    /// <summary>
    /// Always returns the base class's shared default rather than a per-instance value.
    /// </summary>
    public override int GetValue()
    {
        return IntSetBase.DefaultValue;
    }
}

internal sealed class OffsetTable2 : GlyphContextBase
{
    private int classIndex;
    private int[] offsets;
    private int[][] segments;
    private bool changed;

    public OffsetTable2(GlyphBuffer buffer, string tableName, string scriptTag, string featureTag, int classIndex, int[] offsets, int[][] segments, INameLookup lookup) : base(buffer, tableName, scriptTag, featureTag, lookup)
    {
        this.classIndex = classIndex;
        this.offsets = offsets;
        this.segments = segments;
    }

    /// <summary>
    /// Shares the offsets and segments arrays with the source instead of cloning them. The copies
    /// made in ProcessEntries therefore see the same glyph data.
    /// </summary>
    public OffsetTable2(OffsetTable2 source) : base(source)
    {
        classIndex = source.classIndex;
        offsets = source.offsets;
        segments = source.segments;
    }

    /// <summary>
    /// Returns 0 when there is no offsets array or the index is past its end, so callers can ask
    /// for optional offsets without checking first.
    /// </summary>
    public int GetOffset(int index)
    {
        if (offsets == null || index >= offsets.Length)
        {
            return 0;
        }

        return offsets[index];
    }

    public bool ApplyTo(GlyphSets.Matcher matcher)
    {
        return ApplyTo(matcher, 0);
    }

    /// <summary>
    /// Checks the segment at Position plus offset against classIndex. An offset that reaches Length
    /// or beyond throws instead of reading past the data.
    /// </summary>
    public bool ApplyTo(GlyphSets.Matcher matcher, int offset)
    {
        if (Position + offset >= Length)
        {
            throw new System.IndexOutOfRangeException();
        }

        return matcher.Matches(segments[Position + offset], classIndex);
    }

    public int[] GetSegments()
    {
        return GetSegments(0);
    }

    public int[] GetSegments(int offset)
    {
        if (Position + offset >= Length)
        {
            throw new System.IndexOutOfRangeException();
        }

        return segments[Position + offset];
    }

    /// <summary>
    /// The visitor is pushed before the visit and popped after it, so the base class knows which
    /// visitor is active during the call.
    /// </summary>
    public bool Visit(IGlyphVisitor visitor)
    {
        PushVisitor(visitor);
        bool result = visitor.Visit(this);
        PopVisitor();
        return result;
    }

    /// <summary>
    /// Applies every non-null record's subtable to a fresh copy, so each lookup starts from this
    /// table's current position. The changed flag is set if any lookup reports a change. The
    /// position advances by advance only after all records have run. With a null or empty array
    /// nothing is advanced and false is returned.
    /// </summary>
    public bool ProcessEntries(LookupTable.LookupRecord[] records, int advance)
    {
        if (records != null && records.Length > 0)
        {
            for (int index = 0, total = records.Length; index < total; index++)
            {
                LookupTable.LookupRecord record = records[index];
                if (record != null)
                {
                    LookupTable.Subtable subtable = record.GetSubtable();
                    if (subtable != null)
                    {
                        OffsetTable2 copy = new OffsetTable2(this);
                        if (subtable.Apply(copy, record.GetLookupFlags()))
                        {
                            SetChanged(true);
                        }
                    }
                }
            }

            Advance(advance);
            return true;
        }

        return false;
    }

    public override void Reset()
    {
        base.Reset();
    }

    public void SetChanged(bool value)
    {
        changed = value;
    }

    public bool IsChanged()
    {
        return changed;
    }
}

/// <summary>
/// Carries a single text fragment to event handlers; the fragment is set at construction and cannot
/// be replaced.
/// </summary>
internal sealed class TextFragmentEventArgs : System.EventArgs
{
    private readonly DraneZo.Text.TextFragment fragment;

    public TextFragmentEventArgs(DraneZo.Text.TextFragment fragment)
    {
        this.fragment = fragment;
    }

    public DraneZo.Text.TextFragment GetFragment()
    {
        return fragment;
    }
}
