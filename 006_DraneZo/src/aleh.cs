/*
 * Groups several small internal types. RecordCursor pulls spans from a named source into a list
 * once, on first access, and stamps each kept span with its list position. It then moves a cursor
 * over that list, stopping only on spans whose length equals filterValue, and offset lookups, text
 * joins and range queries each load the list first if needed. SettingsStore keeps named
 * declarations in a lazily created table and raises errors through ErrorReporter for strict or
 * uninitialized access. ParsedXmlRecord reads alignment and indent values from an XML node,
 * PathHelper wraps System.IO path checks, and the remaining types are thin wrappers around a
 * service lookup, an array builder and a delegate-valued expression node.
 */
using System;
using System.Collections.Generic;
using System.Text;

#region Package

/// <summary>
/// A currentIndex of -1 means the spans are not loaded yet, and most public methods check for it.
/// LoadItems sets each kept span's level to its position in items, and the span-based GetText
/// overload relies on that.
/// </summary>
internal class RecordCursor : ITextRangeProvider, IStringBuffer2
{
    protected INamedResource source;
    protected IList<IIndexedSpan> items;
    /// <summary>
    /// Maps a span's index to a value that loading writes into that span's length, before the
    /// exclusion and filter tests run.
    /// </summary>
    protected IDictionary<int, int> idRemap;
    /// <summary>
    /// Keys are the decimal text of span indexes, and loading reads only the keys.
    /// </summary>
    protected Dictionary<string, int> excludedKeys;
    /// <summary>
    /// SkipForward and SkipBackward always compare against this length, whether or not
    /// filterEnabled is set. filterEnabled only decides whether non-matching spans are dropped
    /// during loading.
    /// </summary>
    protected int filterValue;
    protected bool filterEnabled;
    /// <summary>
    /// Position saved by GetLength and restored by Trim. Rewind resets it to 0.
    /// </summary>
    protected int markedIndex;
    protected int currentIndex = -1;

    public RecordCursor()
    {
        filterValue = 0;
        items = new List<IIndexedSpan>(500);
    }

    public RecordCursor(INamedResource source)
        : this()
    {
        this.source = source;
    }

    public RecordCursor(INamedResource source, int filterValue)
        : this(source)
    {
        this.filterValue = filterValue;
    }

    /// <summary>
    /// Offset 1 returns the current span, and each further step moves to the next span whose length
    /// equals filterValue. Example: currentIndex 2, offset 3, matching lengths at 2, 4 and 7. The
    /// steps reach 4 and then 7, so items[7] is returned.
    /// </summary>
    public virtual IIndexedSpan GetStartNode(int offset)
    {
        if (currentIndex == -1) {
            LoadItems();
        }
        if (offset == 0) {
            return null;
        }
        // Negative offsets count backwards, so -1 asks GetPreviousItem for one step back.
        if (offset < 0) {
            return GetPreviousItem(-offset);
        }
        if (currentIndex + offset - 1 >= items.Count) {
            return RecordSentinels.EndOfStream;
        }
        int index = currentIndex;
        int step = 1;
        while (step < offset) {
            index = SkipForward(index + 1);
            step++;
        }
        // SkipForward returns Count when no later span matches, so running out during the walk
        // ends here as EndOfStream rather than as an index error.
        if (index >= items.Count) {
            return RecordSentinels.EndOfStream;
        }
        return items[index];
    }

    public virtual IIndexedSpan GetEndNode(int index)
    {
        return items[index];
    }

    public virtual INamedResource GetSource()
    {
        return source;
    }

    /// <summary>
    /// Returns to the not-loaded state, so the next access reloads from the new source. filterValue
    /// goes back to 0, while idRemap, excludedKeys and filterEnabled are kept.
    /// </summary>
    public virtual void Reset(INamedResource source)
    {
        this.source = source;
        items.Clear();
        currentIndex = -1;
        filterValue = 0;
    }

    public virtual string ToText()
    {
        return GetSource().GetName();
    }

    /// <summary>
    /// Joins the text of items start through stop inclusive. stop is clamped to the last item, but
    /// start is only checked for being negative. Example: with 5 items, GetText(1, 9) joins items 1
    /// through 4.
    /// </summary>
    public virtual string GetText(int start, int stop)
    {
        if (start < 0 || stop < 0) {
            return null;
        }
        if (currentIndex == -1) {
            LoadItems();
        }
        if (stop >= items.Count) {
            stop = items.Count - 1;
        }
        StringBuilder builder = new StringBuilder();
        for (int i = start; i <= stop; i++) {
            IIndexedSpan item = items[i];
            builder.Append(item.GetText());
        }
        return builder.ToString();
    }

    /// <summary>
    /// Each span's level is its list position as set by LoadItems, so it serves as the index here.
    /// </summary>
    public virtual string GetText(IIndexedSpan start, IIndexedSpan stop)
    {
        if (start != null && stop != null) {
            return GetText(start.GetLevel(), stop.GetLevel());
        }
        return null;
    }

    /// <summary>
    /// Advances one place and then on to the next matching span. If nothing matches, currentIndex
    /// ends at Count, and further calls leave it there.
    /// </summary>
    public virtual void MoveNext()
    {
        if (currentIndex < items.Count) {
            currentIndex++;
            currentIndex = SkipForward(currentIndex);
        }
    }

    /// <summary>
    /// Returns the span's own index, not its list position, for the span that GetStartNode picks at
    /// this offset.
    /// </summary>
    public virtual int Read(int offset)
    {
        return GetStartNode(offset).GetIndex();
    }

    /// <summary>
    /// Loads the spans if needed, then saves the current position as the mark that Trim returns to.
    /// </summary>
    public virtual int GetLength()
    {
        if (currentIndex == -1) {
            LoadItems();
        }
        markedIndex = GetCapacity();
        return markedIndex;
    }

    public virtual int GetCapacity()
    {
        return currentIndex;
    }

    public virtual void SetCapacity(int index)
    {
        Seek(index);
    }

    public virtual void Trim()
    {
        Seek(markedIndex);
    }

    /// <summary>
    /// Sets the position to 0 without calling SkipForward, so the current item may be one whose
    /// length differs from filterValue.
    /// </summary>
    public virtual void Rewind()
    {
        currentIndex = 0;
        markedIndex = 0;
    }

    public virtual void Append(int marker)
    {
    }

    public virtual void Seek(int index)
    {
        currentIndex = index;
    }

    /// <summary>
    /// Returns the number of loaded spans and does not trigger a load.
    /// </summary>
    public virtual int GetPosition()
    {
        return items.Count;
    }

    /// <summary>
    /// Reads spans until the source returns null or a span with index -1. The remap is applied
    /// first, so the exclusion test uses the index while the length filter sees the remapped
    /// length. Kept spans get consecutive levels, and dropped ones use none. Example: lengths 0, 3,
    /// 0 with filtering on and filterValue 0 keep the first and third spans, with levels 0 and 1.
    /// </summary>
    protected virtual void LoadItems()
    {
        int index = 0;
        IIndexedSpan item = source.NextSpan();
        while (item != null && item.GetIndex() != -1) {
            bool skip = false;
            if (idRemap != null) {
                int remapped;
                if (idRemap.TryGetValue(item.GetIndex(), out remapped)) {
                    item.SetLength(remapped);
                }
            }
            if (excludedKeys != null && excludedKeys.ContainsKey(item.GetIndex().ToString())) {
                skip = true;
            } else if (filterEnabled && item.GetLength() != filterValue) {
                skip = true;
            }
            if (!skip) {
                item.SetLevel(index);
                items.Add(item);
                index++;
            }
            item = source.NextSpan();
        }
        // Starts the cursor on the first span whose length equals filterValue. This matters when
        // filtering is off and non-matching spans were kept.
        currentIndex = 0;
        currentIndex = SkipForward(currentIndex);
    }

    /// <summary>
    /// Returns the first position at or after index whose length matches, or Count if there is
    /// none.
    /// </summary>
    protected virtual int SkipForward(int index)
    {
        for (int count = items.Count; index < count && items[index].GetLength() != filterValue; index++) {
        }
        return index;
    }

    /// <summary>
    /// Returns the last position at or before index whose length matches, or -1 if there is none.
    /// </summary>
    protected virtual int SkipBackward(int index)
    {
        for (; index >= 0 && items[index].GetLength() != filterValue; index--) {
        }
        return index;
    }

    /// <summary>
    /// A later call for the same key overwrites the earlier value. It affects only spans loaded
    /// afterwards.
    /// </summary>
    public virtual void SetIdRemap(int key, int value)
    {
        if (idRemap == null) {
            idRemap = new Dictionary<int, int>();
        }
        idRemap[key] = value;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the same key is excluded twice. Only spans loaded
    /// afterwards are affected.
    /// </summary>
    public virtual void ExcludeKey(int key)
    {
        if (excludedKeys == null) {
            excludedKeys = new Dictionary<string, int>();
        }
        excludedKeys.Add(key.ToString(), key);
    }

    public virtual void SetFilterEnabled(bool enabled)
    {
        filterEnabled = enabled;
    }

    public virtual IList<IIndexedSpan> GetItems()
    {
        if (currentIndex == -1) {
            LoadItems();
        }
        return items;
    }

    public virtual IList<IIndexedSpan> GetItems(int start, int stop)
    {
        return GetItems(start, stop, (RecordFilter)null);
    }

    /// <summary>
    /// Clamps the range to the loaded list and returns the spans whose index passes filter. It
    /// returns null when the clamped range is empty or when nothing passes. Example: with 10 items,
    /// start -2 and stop 20 scan positions 0 through 9.
    /// </summary>
    public virtual IList<IIndexedSpan> GetItems(int start, int stop, RecordFilter filter)
    {
        if (currentIndex == -1) {
            LoadItems();
        }
        if (stop >= items.Count) {
            stop = items.Count - 1;
        }
        if (start < 0) {
            start = 0;
        }
        if (start > stop) {
            return null;
        }
        IList<IIndexedSpan> result = new List<IIndexedSpan>();
        for (int i = start; i <= stop; i++) {
            IIndexedSpan item = items[i];
            if (filter == null || filter.Contains(item.GetIndex())) {
                result.Add(item);
            }
        }
        if (result.Count == 0) {
            result = null;
        }
        return result;
    }

    public virtual IList<IIndexedSpan> GetItems(int start, int stop, IList<int> keys)
    {
        return GetItems(start, stop, new RecordFilter(keys));
    }

    public virtual IList<IIndexedSpan> GetItems(int start, int stop, int key)
    {
        return GetItems(start, stop, RecordFilter.FromValue(key));
    }

    /// <summary>
    /// Walks back offset matching spans from the current one, so offset 1 gives the nearest earlier
    /// match. The first check only rejects offsets larger than currentIndex. If too few earlier
    /// spans match, SkipBackward reaches -1 and null is returned.
    /// </summary>
    protected virtual IIndexedSpan GetPreviousItem(int offset)
    {
        if (currentIndex == -1) {
            LoadItems();
        }
        if (offset == 0) {
            return null;
        }
        if (currentIndex - offset < 0) {
            return null;
        }
        int index = currentIndex;
        int step = 1;
        while (step <= offset) {
            index = SkipBackward(index - 1);
            step++;
        }
        if (index < 0) {
            return null;
        }
        return items[index];
    }

    /// <summary>
    /// With an empty list, GetText receives stop -1 and returns null.
    /// </summary>
    public override string ToString()
    {
        if (currentIndex == -1) {
            LoadItems();
        }
        return GetText(0, items.Count - 1);
    }
}

#endregion

#region Package

internal sealed class TypedAccessor
{
    /// <summary>
    /// A null service passes through as null, while an object of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public static ILogSink ResolveAs(IContainer2 container)
    {
        return (ILogSink)container.GetService(typeof(ILogSink));
    }
}

#endregion

#region Package

internal sealed class IntArrayBuilder : TensorKernel
{
    /// <summary>
    /// Passes one argument, the length of values, to DispatchByType together with this kernel. It
    /// casts the result to ArrayObject and then hands that array and values to FillArray.
    /// </summary>
    public ArrayObject FromIntArray(int[] values)
    {
        ArrayObject array = (ArrayObject)DispatchByType(new ScriptValue[] { (ScriptValue)values.Length }, this);
        FillArray(array, values);
        return array;
    }
}

#endregion

#region Package

/// <summary>
/// Constant-kind expression node whose payload is a delegate. targetType is stored as given and is
/// not checked against the delegate. Accept sends visitors to VisitDelegateConstant.
/// </summary>
internal sealed class DelegateConstant : ExpressionBase
{
    private Type targetType;
    private Delegate value;
    public DelegateConstant(Delegate value, Type targetType)
    {
        this.targetType = targetType;
        SetDelegate(value);
    }

    public override Category NodeKind()
    {
        return Category.Constant;
    }

    public override Type TargetType()
    {
        return targetType;
    }

    public Delegate GetDelegate()
    {
        return value;
    }

    private void SetDelegate(Delegate value)
    {
        this.value = value;
    }

    protected internal override void Accept(ExpressionVisitor visitor)
    {
        visitor.VisitDelegateConstant(this);
    }
}

#endregion

#region Package

/// <summary>
/// Fields with no matching or parsable value keep their defaults: null for the two numbers and the
/// text, 0 for the ratios.
/// </summary>
internal class ParsedXmlRecord
{
    private uint? firstNumber;
    private uint? secondNumber;
    private string text;
    private double firstRatio;
    private double secondRatio;

    internal uint? GetFirstNumber()
    {
        return firstNumber;
    }

    internal void SetFirstNumber(uint? value)
    {
        firstNumber = value;
    }

    internal uint? GetSecondNumber()
    {
        return secondNumber;
    }

    internal void SetSecondNumber(uint? value)
    {
        secondNumber = value;
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string value)
    {
        text = value;
    }

    internal double GetFirstRatio()
    {
        return firstRatio;
    }

    internal void SetFirstRatio(double value)
    {
        firstRatio = value;
    }

    internal double GetSecondRatio()
    {
        return secondRatio;
    }

    internal void SetSecondRatio(double value)
    {
        secondRatio = value;
    }

    /// <summary>
    /// Child elements and attributes fill different fields, so reading children first does not
    /// change the outcome.
    /// </summary>
    internal static ParsedXmlRecord Parse(System.Xml.XmlNode node)
    {
        ParsedXmlRecord record = new ParsedXmlRecord();
        ParseChildNodes(node, record);
        ParseAttributes(node, record);
        return record;
    }

    /// <summary>
    /// Names are matched case-insensitively on LocalName, so namespace prefixes are ignored. When a
    /// name repeats, each later parsable value overwrites the earlier one. An unparsable value,
    /// such as a negative number, leaves the earlier value in place.
    /// </summary>
    private static void ParseChildNodes(System.Xml.XmlNode node, ParsedXmlRecord record)
    {
        System.Xml.XmlNode child;
        foreach (System.Xml.XmlNode item in node.ChildNodes) {
            child = item;
            if (child.LocalName.Equals("BlockAlignment", StringComparison.OrdinalIgnoreCase)) {
                uint number;
                if (uint.TryParse(child.InnerText, out number)) {
                    record.SetFirstNumber(number);
                }
            } else if (child.LocalName.Equals("InlineAlignment", StringComparison.OrdinalIgnoreCase)) {
                uint number;
                if (uint.TryParse(child.InnerText, out number)) {
                    record.SetSecondNumber(number);
                }
            } else {
                if (child.LocalName.Equals("TextAlign", StringComparison.OrdinalIgnoreCase)) {
                    record.SetText(child.InnerText);
                }
            }
        }
    }

    /// <summary>
    /// EndIndent fills the first ratio and StartIndent fills the second. Only digits and a decimal
    /// point are accepted, under the invariant culture, so "0.25" parses while "-0.25", "1e3" or a
    /// value with surrounding spaces is skipped.
    /// </summary>
    private static void ParseAttributes(System.Xml.XmlNode node, ParsedXmlRecord record)
    {
        System.Xml.XmlAttribute attribute;
        foreach (System.Xml.XmlAttribute item in node.Attributes) {
            attribute = item;
            if (attribute.LocalName.Equals("EndIndent", StringComparison.OrdinalIgnoreCase)) {
                double ratio;
                if (!double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out ratio)) {
                    continue;
                }
                record.SetFirstRatio(ratio);
                continue;
            }
            double startRatio;
            if (attribute.LocalName.Equals("StartIndent", StringComparison.OrdinalIgnoreCase) && double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out startRatio)) {
                record.SetSecondRatio(startRatio);
            }
        }
    }
}

#endregion

#region Package

/// <summary>
/// entries stays null until the first declaration or assignment, and every reader treats null as
/// empty.
/// </summary>
internal class SettingsStore : Binding3
{
    internal EntryTable<Declaration> entries;
    internal readonly bool isStrict;

    public SettingsStore(EvaluationContext2 context, bool isStrict = false)
        : base(context)
    {
        this.isStrict = isStrict;
    }

    public sealed override bool Contains(string name)
    {
        if (entries == null) {
            return false;
        }
        return entries.ContainsKey((SymbolKey)name);
    }

    internal sealed override bool Contains(Binding3.BindingName name)
    {
        if (entries == null) {
            return false;
        }
        return entries.ContainsKey(name.Key);
    }

    /// <summary>
    /// Returns true for any declared name, even an uninitialized one, and value is null in that
    /// case. value is also null when the name is missing.
    /// </summary>
    internal override bool TryGetValue(Binding3.BindingName name, bool strict, out Declaration declaration, out ScriptValue value)
    {
        declaration = default(Declaration);
        bool found = entries != null && entries.TryGetValue(name.Key, out declaration);
        value = ((!found || !declaration.IsInitialized()) ? null : declaration.Value);
        return found;
    }

    /// <summary>
    /// Overwrites any existing declaration for key. The third Declaration flag is true here and in
    /// DeclareRequired, and false in the two optional forms, whose entries cannot be deleted.
    /// </summary>
    internal void SetDefault(SymbolKey key, bool canBeDeleted, ScriptValue value)
    {
        entries = entries ?? new EntryTable<Declaration>();
        entries[key] = new Declaration(value, canBeDeleted, true, false);
    }

    internal void SetOptionalDefault(SymbolKey key, bool strict, ScriptValue value)
    {
        entries = entries ?? new EntryTable<Declaration>();
        entries[key] = new Declaration(value, false, false, strict);
    }

    public sealed override void DeclareRequired(string name, bool canBeDeleted = false)
    {
        entries = entries ?? new EntryTable<Declaration>();
        entries[(SymbolKey)name] = new Declaration(null, canBeDeleted, true, false);
    }

    public sealed override void DeclareOptional(string name, bool strict = true)
    {
        entries = entries ?? new EntryTable<Declaration>();
        entries[(SymbolKey)name] = new Declaration(null, false, false, strict);
    }

    /// <summary>
    /// EntryTable.Update receives a lambda that calls ChangeValue on the stored declaration with
    /// the new value.
    /// </summary>
    public sealed override void UpdateValue(string name, ScriptValue value)
    {
        (entries ?? (entries = new EntryTable<Declaration>())).Update((SymbolKey)name, (Declaration declaration, ScriptValue newValue) => declaration.ChangeValue(newValue), value);
    }

    internal sealed override void Set(Binding3.BindingName name, ScriptValue value, bool strict)
    {
        Set(name.Key.Name, value, strict);
    }

    /// <summary>
    /// A declaration marked Strict makes this call strict, whatever the caller passed. For an
    /// existing entry, an uninitialized one goes to ReportUninitializedAccess first. Mutable
    /// entries get ChangeValue's result stored back, and immutable ones raise a type error only in
    /// strict mode. A missing name raises an unresolvable-reference error in strict mode, and
    /// otherwise becomes a deletable entry.
    /// </summary>
    public sealed override void Set(string name, ScriptValue value, bool strict)
    {
        SymbolKey key = (SymbolKey)name;
        Declaration declaration;
        if (entries != null && entries.TryGetValue(key, out declaration)) {
            if (declaration.Strict) {
                strict = true;
            }
            if (!declaration.IsInitialized()) {
                ReportUninitializedAccess(name);
            }
            if (declaration.Mutable) {
                entries[key] = declaration.ChangeValue(value);
            } else if (strict) {
                ErrorReporter.ThrowTypeError(LogContext.Current(), "Second set attempt");
            }
        } else {
            if (strict) {
                ErrorReporter.ThrowUnresolvableReference(LogContext.Current(), name);
            }
            SetDefault(key, true, value);
        }
    }

    /// <summary>
    /// strict is not consulted here. A missing name and an uninitialized one both go to
    /// ReportUninitializedAccess.
    /// </summary>
    public override ScriptValue Get(string name, bool strict)
    {
        Declaration declaration;
        if (entries != null && entries.TryGetValue((SymbolKey)name, out declaration) && declaration.IsInitialized()) {
            return declaration.Value;
        }
        ReportUninitializedAccess(name);
        return null;
    }

    /// <summary>
    /// Same lookup as Get, but it raises nothing.
    /// </summary>
    internal sealed override bool TryGet(string name, bool strict, out ScriptValue value)
    {
        if (entries != null && entries.TryGetValue((SymbolKey)name, out var declaration) && declaration.IsInitialized()) {
            value = declaration.Value;
            return true;
        }
        value = null;
        return false;
    }

    /// <summary>
    /// NoInlining keeps the JIT from inlining this helper into Get and Set.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReportUninitializedAccess(string name)
    {
        ErrorReporter.ThrowReferenceError(LogContext.Current(), "Access " + name + " before set in SLFactory");
    }

    /// <summary>
    /// Returns true when the name is absent, and false when it exists but is marked as not
    /// deletable.
    /// </summary>
    public sealed override bool Remove(string name)
    {
        if (entries == null || !entries.TryGetValue((SymbolKey)name, out var declaration)) {
            return true;
        }
        if (!declaration.CanBeDeleted) {
            return false;
        }
        entries.Remove((SymbolKey)name);
        return true;
    }

    public override bool IsReadOnly()
    {
        return false;
    }

    public override bool AllowsDuplicates()
    {
        return false;
    }

    public sealed override ScriptValue GetDefaultValue()
    {
        return ScriptValue.Undefined;
    }

    /// <summary>
    /// The array is sized from GetCount and filled in the table's enumeration order. It is empty
    /// when nothing has been declared.
    /// </summary>
    internal sealed override string[] GetKeys()
    {
        if (entries == null) {
            return new string[0];
        }
        string[] keys = new string[entries.GetCount()];
        int index = 0;
        foreach (KeyValuePair<SymbolKey, Declaration> item in entries) {
            keys[index++] = (string)item.Key;
        }
        return keys;
    }

    public override ScriptValue GetNullValue()
    {
        return ScriptValue.Undefined;
    }
}

#endregion

#region Package

internal sealed class PathHelper : FileHelperBase
{
    public PathHelper()
    {
        Initialize(this);
    }

    protected static void Initialize(PathHelper helper)
    {
    }

    /// <summary>
    /// True when path names an existing file or an existing directory.
    /// </summary>
    public static bool Exists(string path)
    {
        if (!System.IO.File.Exists(path)) {
            return System.IO.Directory.Exists(path);
        }
        return true;
    }

    /// <summary>
    /// FileInfo resolves a relative path against the current working directory and does not require
    /// the file to exist.
    /// </summary>
    public static string GetFullPath(string path)
    {
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
        return fileInfo.FullName;
    }

    /// <summary>
    /// Rooted paths come back unchanged. Other paths are joined to the normalized current
    /// directory, so the result depends on the working directory at call time.
    /// </summary>
    public static string ResolvePath(string path)
    {
        if (PathUtility.IsRooted(path)) {
            return path;
        }
        string text = PathUtility.NormalizeDirectory(System.IO.Directory.GetCurrentDirectory());
        return PathUtility.Combine(new ArgumentList<string>(new string[] { text, path }));
    }

    /// <summary>
    /// Directory.CreateDirectory creates any missing parent directories and does nothing if the
    /// directory already exists. The returned DirectoryInfo is not used.
    /// </summary>
    public static void EnsureDirectory(string path)
    {
        System.IO.DirectoryInfo directoryInfo = System.IO.Directory.CreateDirectory(path);
    }
}

#endregion
