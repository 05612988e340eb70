/*
 * Holds a configuration table as an ordered map of message keys to message values, and keeps
 * back-links between tables and the array nodes that contain one another. Each entry mutation (the
 * constructors, the SetEntry overloads, Remove, SwapItems) updates those links: a nested table
 * records which tables hold it and under what key, and an array node records its owning tables.
 * The links let a change made through SetEntry notify bound arrays and containing tables. DeepCopy
 * copies graphs that may refer back to themselves by postponing back-references until every copy
 * exists. A lock flag is kept both in a field and as a flag entry, either here or in a nested
 * section table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

[Serializable]
internal partial class ConfigTable : ConformanceLevelBase, IColumnLayout, ISerializable, IToggle2
{
    /// <summary>
    /// The backing map; the typed getters and setters read and write it, and its enumeration order
    /// decides results such as GetFirstPair and FindKeyByValue.
    /// </summary>
    protected internal OrderedMap<ProtocolMessage, ProtocolMessage> entries;
    /// <summary>
    /// Lock state set by SetState and the three-argument constructor; GetState ORs it with the
    /// stored flag entry.
    /// </summary>
    protected bool isLocked;
    /// <summary>
    /// When set, SetState forwards to this toggle instead of writing a flag entry.
    /// </summary>
    private IToggle2 linkedToggle;
    /// <summary>
    /// Comparers are created lazily once and shared by every instance, so the two dictionaries
    /// below compare keys by reference, not by value equality.
    /// </summary>
    private static IdentityComparer<ArrayNode> arrayComparer;
    private static IdentityComparer<ConfigTable> tableComparer;
    protected bool isShared = false;
    /// <summary>
    /// Array nodes bound to this table, compared by reference; IsLinked(ArrayNode) and the SetEntry
    /// notification loops consult it.
    /// </summary>
    internal Dictionary<ArrayNode, char> bindings = new Dictionary<ArrayNode, char>(GetArrayComparer());
    /// <summary>
    /// Maps each table that holds this one as a value to the key it holds it under; entries are
    /// added when a container is constructed or stores this table, and removed when the value is
    /// replaced or removed.
    /// </summary>
    private Dictionary<ConfigTable, ProtocolMessage> parentTables = new Dictionary<ConfigTable, ProtocolMessage>(GetTableComparer());

    protected internal ConfigTable(string name, OrderedMap<ProtocolMessage, ProtocolMessage> map, bool shared) : base(name, true)
    {
        // The given map is used as is, not copied, so later changes to it are seen here.
        entries = map;
        isShared = shared;
        // Registers this table with every nested value: a nested table gets this as a parent with
        // its key, and a compound value's node gets this as an owner; the ContainsKey checks skip
        // tables or nodes already registered.
        foreach (KeyValuePair<ProtocolMessage, ProtocolMessage> pair in entries)
        {
            if (pair.Value == null)
                continue;
            ConfigTable table = pair.Value.GetPayload();
            if (table != null)
            {
                if (!table.parentTables.ContainsKey(this))
                    table.parentTables.Add(this, pair.Key);
            }
            else
            {
                ArrayNode node = pair.Value.GetChildNode();
                if (node != null && !node.Owners.ContainsKey(this))
                    node.Owners.Add(this, pair.Key);
            }
        }
    }

    /// <summary>
    /// Same link registration as the named constructor, but the name comes from a fixed encoded
    /// constant and the lock state is also set.
    /// </summary>
    protected internal ConfigTable(OrderedMap<ProtocolMessage, ProtocolMessage> map, bool shared, bool locked) : base(StringDecoder2.DecodeString(1580225124), true)
    {
        entries = map;
        isShared = shared;
        isLocked = locked;
        foreach (KeyValuePair<ProtocolMessage, ProtocolMessage> pair in entries)
        {
            if (pair.Value == null)
                continue;
            ConfigTable table = pair.Value.GetPayload();
            if (table != null)
            {
                if (!table.parentTables.ContainsKey(this))
                    table.parentTables.Add(this, pair.Key);
            }
            else
            {
                ArrayNode node = pair.Value.GetChildNode();
                if (node != null && !node.Owners.ContainsKey(this))
                    node.Owners.Add(this, pair.Key);
            }
        }
    }

    /// <summary>
    /// Restores only the four values GetObjectData writes; isLocked is not read back, and the
    /// parent and owner links are not rebuilt here.
    /// </summary>
    public ConfigTable(SerializationInfo info, StreamingContext context) : base(StringDecoder2.DecodeString(1580225124), true)
    {
        entries = (OrderedMap<ProtocolMessage, ProtocolMessage>)info.GetValue(StringDecoder2.DecodeString(1580663181), typeof(OrderedMap<ProtocolMessage, ProtocolMessage>));
        label = (string)info.GetValue(StringDecoder2.DecodeString(1580696750), typeof(string));
        CurrentLevel = (int)info.GetValue(StringDecoder2.DecodeString(1580226314), typeof(int));
        isShared = (bool)info.GetValue(StringDecoder2.DecodeString(1580225143), typeof(bool));
    }

    /// <summary>
    /// Pushes this table onto the context and always reports success; for one particular label the
    /// context's PeekSsp is called first.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        if (label.Equals(StringDecoder2.DecodeString(1580221811)))
            context.PeekSsp();
        context.Append(this);
        return true;
    }

    public override string GetDescription()
    {
        return StringDecoder2.DecodeString(1580225034);
    }

    /// <summary>
    /// Count and EntryCount both give the number of entries in the map.
    /// </summary>
    public virtual int Count()
    {
        return entries.Count;
    }

    public virtual int EntryCount()
    {
        return entries.Count;
    }

    /// <summary>
    /// Replaces a value while keeping links consistent: first this table is unlinked from the old
    /// value, then the new value is stored, then links and notifications are set up for it.
    /// </summary>
    public virtual void SetEntry(ProtocolMessage key, ProtocolMessage value)
    {
        ProtocolMessage previous;
        if (entries.TryGetValue(key, out previous) && previous != null)
        {
            if (previous.IsTable())
                previous.GetPayload().parentTables.Remove(this);
            else if (previous.IsCompound())
                previous.GetChildNode().Owners.Remove(this);
        }
        entries[key] = value;
        // For one particular label, every store also sets the lock state to true through SetState.
        if (label.Equals(StringDecoder2.DecodeString(1580211976)))
            SetState(true);
        // A value that is this table itself or null needs no linking.
        if (ReferenceEquals(value, this) || value == null)
            return;
        // For a compound value, each other bound array that contains its node is told to find this
        // table, and each containing table bound to the node marks its own key for this table as
        // observed.
        if (value.IsCompound())
        {
            ArrayNode node = value.GetChildNode();
            foreach (KeyValuePair<ArrayNode, char> binding in bindings)
            {
                if (!ReferenceEquals(binding.Key, node) && binding.Key.ContainsNode(node))
                    binding.Key.FindElement(this);
            }
            foreach (KeyValuePair<ConfigTable, ProtocolMessage> parent in parentTables)
            {
                if (parent.Key.IsLinked(node))
                    parent.Key.entries.Observe(parent.Value);
            }
        }
        else if (value.IsTable())
        {
            ConfigTable table = value.GetPayload();
            if (!table.parentTables.ContainsKey(this))
                table.parentTables.Add(this, key);
            foreach (KeyValuePair<ArrayNode, char> binding in bindings)
            {
                if (binding.Key.HasBinding(table))
                {
                    entries.Observe(key);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Copies every entry of source into the nested table stored under key, overwriting equal keys;
    /// nothing happens when key is absent. Writes go straight into the map, so no link bookkeeping
    /// runs.
    /// </summary>
    public virtual void Merge(ProtocolMessage key, ConfigTable source)
    {
        ProtocolMessage value = GetValue(key);
        if (value == null)
            return;
        ConfigTable target = value.GetPayload();
        foreach (KeyValuePair<ProtocolMessage, ProtocolMessage> pair in source.GetEntries())
        {
            target.GetValue(pair.Key);
            target.GetEntries()[pair.Key] = pair.Value;
        }
    }

    /// <summary>
    /// Copies elements by index for target's element count, so source must hold at least that many
    /// elements.
    /// </summary>
    public virtual void Merge(ArrayNode target, ArrayNode source)
    {
        for (int i = 0; i < target.ElementCount; i++)
            target.Elements[i] = source.Elements[i];
    }

    public virtual void Clear()
    {
        entries.ClearAll();
    }

    /// <summary>
    /// Same as the ProtocolMessage overload with the name wrapped in a StringLiteral, except that a
    /// nested table value does not trigger the bound-array check.
    /// </summary>
    public virtual void SetEntry(string name, ProtocolMessage value)
    {
        ProtocolMessage previous;
        StringLiteral key = new StringLiteral(name);
        if (entries.TryGetValue(key, out previous) && previous != null)
        {
            if (previous.IsTable())
                previous.GetPayload().parentTables.Remove(this);
            else if (previous.IsCompound())
                previous.GetChildNode().Owners.Remove(this);
        }
        entries[key] = value;
        if (label.Equals(StringDecoder2.DecodeString(1580211976)))
            SetState(true);
        if (ReferenceEquals(value, this) || value == null)
            return;
        if (value.IsCompound())
        {
            ArrayNode node = value.GetChildNode();
            foreach (KeyValuePair<ArrayNode, char> binding in bindings)
            {
                if (!ReferenceEquals(binding.Key, node) && binding.Key.ContainsNode(node))
                    binding.Key.FindElement(this);
            }
            foreach (KeyValuePair<ConfigTable, ProtocolMessage> parent in parentTables)
            {
                if (parent.Key.IsLinked(node))
                    parent.Key.entries.Observe(parent.Value);
            }
        }
        else if (value.IsTable())
        {
            ConfigTable table = value.GetPayload();
            if (!table.parentTables.ContainsKey(this))
                table.parentTables.Add(this, key);
        }
    }

    /// <summary>
    /// Text is stored as a TextSegment2 that carries this table's shared flag; only this string
    /// overload repeats the label check, while the int, double and bool overloads below store
    /// directly.
    /// </summary>
    public virtual void SetEntry(string name, string value)
    {
        entries[new StringLiteral(name)] = new TextSegment2(value, isShared);
        if (label.Equals(StringDecoder2.DecodeString(1580211976)))
            SetState(true);
    }

    public virtual void SetEntry(string name, int value)
    {
        entries[new StringLiteral(name)] = new IntegerValue6(value);
    }

    public virtual void SetEntry(string name, double value)
    {
        entries[new StringLiteral(name)] = new NumericValue5(value);
    }

    public virtual void SetEntry(string name, bool value)
    {
        entries[new StringLiteral(name)] = new SerializableFlag(value);
    }

    /// <summary>
    /// The node is initialized before storing, and the casts choose the ProtocolMessage overload so
    /// the full link bookkeeping runs.
    /// </summary>
    public virtual void SetEntry(StringLiteral key, string[] values, bool flag)
    {
        PayloadNode2 node = new PayloadNode2(values, flag);
        node.Initialize();
        SetEntry((ProtocolMessage)key, (ProtocolMessage)node);
    }

    /// <summary>
    /// Returns a copy of the keys, so callers may change the table while walking the array.
    /// </summary>
    public virtual ProtocolMessage[] GetKeys()
    {
        ProtocolMessage[] keys = new ProtocolMessage[entries.Count];
        entries.GetKeys().CopyTo(keys, 0);
        return keys;
    }

    public virtual bool HasKey(StringLiteral key)
    {
        return entries.ContainsKey(key);
    }

    /// <summary>
    /// Returns null for an empty table, otherwise a two-element array holding the first key in
    /// enumeration order and its value.
    /// </summary>
    public virtual object[] GetFirstPair()
    {
        if (entries.Count == 0)
            return null;
        object[] pair = new object[2];
        IEnumerator<ProtocolMessage> keys = entries.GetKeys().GetEnumerator();
        keys.MoveNext();
        ProtocolMessage key = keys.Current;
        pair[0] = key;
        pair[1] = entries[key];
        return pair;
    }

    /// <summary>
    /// Returns null both for a missing key and for a key stored with a null value, so the two cases
    /// look the same.
    /// </summary>
    public virtual ProtocolMessage GetValue(ProtocolMessage key)
    {
        ProtocolMessage value;
        if (entries.TryGetValue(key, out value))
            return value;
        return null;
    }

    public virtual ProtocolMessage GetValue(string name)
    {
        return GetValue(new StringLiteral(name));
    }

    public virtual ProtocolMessage GetValue(int number)
    {
        return GetValue(new IntegerValue6(number));
    }

    public virtual string GetString(string name)
    {
        return GetString(new StringLiteral(name));
    }

    /// <summary>
    /// Any value that is neither TextSegment2 nor StringLiteral makes the final cast throw
    /// InvalidCastException; TryGetString returns null in that case instead.
    /// </summary>
    public virtual string GetString(StringLiteral key)
    {
        ProtocolMessage value = GetValue(key);
        if (value == null)
            return null;
        if (value is TextSegment2)
            return ((TextSegment2)value).ToText();
        return ((StringLiteral)value).GetText();
    }

    public virtual string TryGetString(string name)
    {
        return TryGetString(new StringLiteral(name));
    }

    public virtual string TryGetString(StringLiteral key)
    {
        ProtocolMessage value = GetValue(key);
        if (value != null)
        {
            if (value is TextSegment2)
                return ((TextSegment2)value).ToText();
            if (value is StringLiteral)
                return ((StringLiteral)value).GetText();
        }
        return null;
    }

    /// <summary>
    /// The typed getters below cast directly and throw InvalidCastException on a value of another
    /// type; a missing key gives null, 0, 0.0 or false.
    /// </summary>
    public virtual NumericValue3 GetSection(string name)
    {
        ProtocolMessage value = GetValue(name);
        return value != null ? (NumericValue3)value : null;
    }

    public virtual int GetInt(string name)
    {
        ProtocolMessage value = GetValue(name);
        return value != null ? ((IntegerValue6)value).GetIntValue() : 0;
    }

    /// <summary>
    /// Unlike GetInt, a missing revision entry defaults to 1.
    /// </summary>
    public virtual int GetRevision()
    {
        ProtocolMessage value = GetValue(StringDecoder2.DecodeString(1580472787));
        return value != null ? ((IntegerValue6)value).GetIntValue() : 1;
    }

    public virtual double GetDouble(string name)
    {
        ProtocolMessage value = GetValue(name);
        return value != null ? ((NumericValue5)value).GetDouble() : 0d;
    }

    public virtual bool GetBool(string name)
    {
        ProtocolMessage value = GetValue(name);
        return value != null && ((SerializableFlag)value).GetEnabled();
    }

    public virtual ArrayNode GetNode(string name)
    {
        ProtocolMessage value = GetValue(name);
        return value != null ? value.GetChildNode() : null;
    }

    public virtual ConfigTable GetChildTable(string name)
    {
        ProtocolMessage value = GetValue(name);
        return value != null ? value.GetPayload() : null;
    }

    /// <summary>
    /// Returns {min, max} over integer values; any non-integer value throws. Since max starts at 0,
    /// all-negative values such as -5 and -2 give {-5, 0}, and an empty table gives {int.MaxValue,
    /// 0}.
    /// </summary>
    public int[] GetRange()
    {
        int min = int.MaxValue;
        int max = 0;
        foreach (ProtocolMessage value in entries.Values)
        {
            if (!(value is IntegerValue6))
                throw new InvalidCastException(StringDecoder2.DecodeString(1580225051));
            IntegerValue6 number = (IntegerValue6)value;
            if (number.GetIntValue() < min)
                min = number.GetIntValue();
            if (number.GetIntValue() > max)
                max = number.GetIntValue();
        }
        return new int[] { min, max };
    }

    /// <summary>
    /// Returns the first key in enumeration order whose integer value equals target, or null; a
    /// non-StringLiteral key or non-integer value met before a match throws.
    /// </summary>
    public StringLiteral FindKeyByValue(int target)
    {
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            if (!(key is StringLiteral))
                throw new InvalidCastException(StringDecoder2.DecodeString(1580225077));
            StringLiteral name = (StringLiteral)key;
            ProtocolMessage value = entries[name];
            if (!(value is IntegerValue6))
                throw new InvalidCastException(StringDecoder2.DecodeString(1580225243));
            if (((IntegerValue6)value).GetIntValue() == target)
                return name;
        }
        return null;
    }

    /// <summary>
    /// Only a nested table value is unlinked from this table before removal; the result is whatever
    /// RemoveKey reports.
    /// </summary>
    public virtual bool Remove(ProtocolMessage key)
    {
        ProtocolMessage value;
        if (entries.TryGetValue(key, out value) && value != null && value.IsTable())
            value.GetPayload().parentTables.Remove(this);
        return entries.RemoveKey(key);
    }

    public virtual bool Remove(string name)
    {
        StringLiteral key = new StringLiteral(name);
        ProtocolMessage value;
        if (entries.TryGetValue(key, out value) && value != null && value.IsTable())
            value.GetPayload().parentTables.Remove(this);
        return entries.RemoveKey(key);
    }

    /// <summary>
    /// Shallow copy: values are shared, equal keys in target are overwritten, and target's link
    /// bookkeeping is not run.
    /// </summary>
    public virtual void CopyTo2(ConfigTable target)
    {
        foreach (ProtocolMessage key in entries.GetKeys())
            target.entries[key] = entries[key];
    }

    /// <summary>
    /// For each entry the key is appended before the value, and the writer then processes the
    /// context, so the writer sees one pair per call.
    /// </summary>
    public virtual void WriteTo(PayloadNode2 writer, ExecutionContext context)
    {
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            context.Append(key);
            context.Append(entries[key]);
            writer.Process(context);
        }
    }

    /// <summary>
    /// Delegates to the map's hash code; DeepCopy uses this value as the identity of a table in its
    /// pending and copies dictionaries.
    /// </summary>
    public override int GetHashCode()
    {
        return entries.GetHashCode();
    }

    /// <summary>
    /// Entries are compared key by key; where the other table's value is a layout other than
    /// TextSegment2 the pair is skipped, so nested tables are not compared. For example, two tables
    /// with the same keys and different nested tables under one key are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is ConfigTable))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        OrderedMap<ProtocolMessage, ProtocolMessage> other = ((ConfigTable)obj).entries;
        if (entries.Count != other.Count)
            return false;
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            ProtocolMessage value = entries[key];
            if (!other.ContainsKey(key))
                return false;
            ProtocolMessage otherValue = other[key];
            if (value == null && otherValue == null)
                continue;
            if (otherValue is IColumnLayout && !(otherValue is TextSegment2))
                continue;
            if (value == null || !value.Equals(otherValue))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the shared flag; CloneDeep and DeepCopy use it to keep shared values by reference
    /// when keepShared is set.
    /// </summary>
    public bool IsEmpty()
    {
        return isShared;
    }

    public override object Clone()
    {
        // Passes the current entries map itself, not a copy.
        return new ConfigTable(entries, isShared);
    }

    /// <summary>
    /// Copies the map one level deep (values are shared) and keeps both the shared and the lock
    /// flags; the constructor then registers the copy as a parent of nested tables.
    /// </summary>
    public override ProtocolMessage CloneMessage()
    {
        OrderedMap<ProtocolMessage, ProtocolMessage> copy = CloneEntries();
        return new ConfigTable(copy, isShared, isLocked);
    }

    protected OrderedMap<ProtocolMessage, ProtocolMessage> CloneEntries()
    {
        OrderedMap<ProtocolMessage, ProtocolMessage> copy = new OrderedMap<ProtocolMessage, ProtocolMessage>();
        foreach (ProtocolMessage key in entries.GetKeys())
            copy[key] = entries[key];
        return copy;
    }

    public virtual ConformanceLevelBase CreateLayout(bool flag)
    {
        return CreateCopy(flag, true);
    }

    /// <summary>
    /// The flag argument is not used; the copy is always a DeepCopy with fresh bookkeeping and
    /// resolution turned on.
    /// </summary>
    public virtual ConformanceLevelBase CreateCopy(bool flag, bool keepShared)
    {
        return DeepCopy(new OrderedMap<int, Dictionary<int, List<ProtocolMessage>>>(), new Dictionary<int, ProtocolMessage>(), keepShared, true);
    }

    /// <summary>
    /// Each layout value is kept by reference when it is shared and keepShared is set (the
    /// non-short-circuit &amp; evaluates both), otherwise rebuilt through CreateLayout; other
    /// values are cloned, and null stays null.
    /// </summary>
    protected OrderedMap<ProtocolMessage, ProtocolMessage> CloneDeep(bool flag, bool keepShared)
    {
        OrderedMap<ProtocolMessage, ProtocolMessage> copy = new OrderedMap<ProtocolMessage, ProtocolMessage>();
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            if (entries[key] is IColumnLayout)
            {
                IColumnLayout layout = (IColumnLayout)entries[key];
                if (layout.IsEmpty() & keepShared)
                    copy[key] = entries[key];
                else
                    copy[key] = layout.CreateLayout(flag);
            }
            else
            {
                copy[key] = entries[key] == null ? null : entries[key].CloneMessage();
            }
        }
        return copy;
    }

    /// <summary>
    /// For one particular label an empty map is written in place of the entries; label, level and
    /// shared flag are always written.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (!label.Equals(StringDecoder2.DecodeString(1580221715)))
            info.AddValue(StringDecoder2.DecodeString(1580663181), entries, typeof(OrderedMap<ProtocolMessage, ProtocolMessage>));
        else
            info.AddValue(StringDecoder2.DecodeString(1580663181), new OrderedMap<ProtocolMessage, ProtocolMessage>(), typeof(OrderedMap<ProtocolMessage, ProtocolMessage>));
        info.AddValue(StringDecoder2.DecodeString(1580696750), label, typeof(string));
        info.AddValue(StringDecoder2.DecodeString(1580226314), CurrentLevel, typeof(int));
        info.AddValue(StringDecoder2.DecodeString(1580225143), isShared, typeof(bool));
    }

    public virtual OrderedMap<ProtocolMessage, ProtocolMessage> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// Text keys become their text and other keys their ToString result; keys whose names collide
    /// overwrite each other, so the last one in enumeration order wins.
    /// </summary>
    internal Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> result = new Dictionary<string, object>();
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            string name = key.ToString();
            if (key is StringLiteral)
                name = ((StringLiteral)key).GetText();
            else if (key is TextSegment2)
                name = ((TextSegment2)key).ToText();
            result[name] = entries[key];
        }
        return result;
    }

    public override string GetSummary()
    {
        return ToString();
    }

    /// <summary>
    /// The optional middle piece appears only when IsIndirect is true, followed by the entry count.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(new string[]
        {
            StringDecoder2.DecodeString(1580423844),
            IsIndirect() ? StringDecoder2.DecodeString(1580707054) : string.Empty,
            StringDecoder2.DecodeString(1580225271),
            EntryCount().ToString(),
            StringDecoder2.DecodeString(1580225152)
        });
    }

    /// <summary>
    /// Each key's text is followed by a semicolon, so keys a and b give "a;b;".
    /// </summary>
    public virtual string ToSerializedString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            builder.Append(key);
            builder.Append(';');
        }
        return builder.ToString();
    }

    /// <summary>
    /// The field is set first; a linked toggle then takes the state and no flag entry is written.
    /// </summary>
    public void SetState(bool state)
    {
        isLocked = state;
        if (linkedToggle != null)
        {
            linkedToggle.SetState(state);
            return;
        }
        // When a section table exists the flag lives there, otherwise in this table; an existing
        // flag is updated in place.
        ProtocolMessage section = GetValue(StringDecoder2.DecodeString(1580571656));
        if (section != null)
        {
            ConfigTable table = (ConfigTable)section;
            ProtocolMessage flag = table.GetValue(StringDecoder2.DecodeString(1580229647));
            if (flag != null)
                ((SerializableFlag)flag).SetEnabled(state);
            else
                table.SetEntry(StringDecoder2.DecodeString(1580229647), new SerializableFlag(state));
        }
        else
        {
            ProtocolMessage flag = GetValue(StringDecoder2.DecodeString(1580229647));
            if (flag != null)
                ((SerializableFlag)flag).SetEnabled(state);
            else
                entries[new StringLiteral(StringDecoder2.DecodeString(1580229647))] = new SerializableFlag(state);
        }
    }

    /// <summary>
    /// Does nothing when there is no section table.
    /// </summary>
    public void SetName(string name)
    {
        ProtocolMessage section = GetValue(StringDecoder2.DecodeString(1580571656));
        if (section != null)
        {
            ConfigTable table = (ConfigTable)section;
            table.SetEntry(StringDecoder2.DecodeString(1580229664), name);
        }
    }

    /// <summary>
    /// A section flag overrides this table's own flag, and the result is ORed with isLocked; for
    /// example, isLocked false, own flag true and section flag false give false. The linked toggle
    /// is not consulted.
    /// </summary>
    public bool GetState()
    {
        bool state = GetBool(StringDecoder2.DecodeString(1580229647));
        ProtocolMessage section = GetValue(StringDecoder2.DecodeString(1580571656));
        if (section != null)
            state = ((ConfigTable)section).GetBool(StringDecoder2.DecodeString(1580229647));
        return isLocked | state;
    }

    public IToggle2 Clone5()
    {
        return linkedToggle;
    }

    public void SetLinkedToggle(IToggle2 toggle)
    {
        linkedToggle = toggle;
    }

    /// <summary>
    /// After storing, the key is also observed when the value is a table that holds this one, as
    /// happens when DeepCopy reconnects two tables that refer to each other.
    /// </summary>
    public void SwapItems(ProtocolMessage key, ProtocolMessage value)
    {
        SetEntry(key, value);
        if (value != null && value.IsTable() && IsLinked(value.GetPayload()))
            entries.Observe(key);
    }

    /// <summary>
    /// pending maps a table's hash to the owners waiting for its copy and their keys; copies maps
    /// hashes to finished copies. This table is entered in pending before its children are walked,
    /// so a child that refers back records its key instead of recursing. Example: A holds B under k
    /// and B holds A under p; B's copy records p under A's hash, A's copy stores B' under k, then
    /// resolution calls B'.SwapItems(p, A').
    /// </summary>
    public virtual ConformanceLevelBase DeepCopy(OrderedMap<int, Dictionary<int, List<ProtocolMessage>>> pending, Dictionary<int, ProtocolMessage> copies, bool keepShared, bool resolve = true)
    {
        OrderedMap<ProtocolMessage, ProtocolMessage> copiedEntries = new OrderedMap<ProtocolMessage, ProtocolMessage>();
        if (!pending.ContainsKey(GetHashCode()))
            pending[GetHashCode()] = new Dictionary<int, List<ProtocolMessage>>();
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            ProtocolMessage value = entries[key];
            if (value is IColumnLayout)
            {
                IColumnLayout layout = (IColumnLayout)value;
                // Shared values are kept by reference; a value already in pending is an ancestor
                // still being copied, so only the key is queued.
                if (layout.IsEmpty() & keepShared)
                {
                    copiedEntries[key] = value;
                }
                else if (pending.ContainsKey(value.GetHashCode()))
                {
                    if (!pending[value.GetHashCode()].ContainsKey(GetHashCode()))
                        pending[value.GetHashCode()][GetHashCode()] = new List<ProtocolMessage>();
                    pending[value.GetHashCode()][GetHashCode()].Add(key);
                }
                else
                {
                    // Nested copies run with keepShared true and without resolution, so resolution
                    // happens once, at the outermost call.
                    copiedEntries[key] = layout.DeepCopy(pending, copies, true, false);
                }
            }
            else
            {
                copiedEntries[key] = entries[key] == null ? null : (ProtocolMessage)entries[key].Clone();
            }
        }
        ConfigTable copy = new ConfigTable(copiedEntries, isShared);
        copy.SetLabel(label);
        copy.CurrentLevel = CurrentLevel;
        // The copy must be recorded before resolution, because waiting owners may point at this
        // table.
        copies[GetHashCode()] = copy;
        if (resolve)
        {
            foreach (int targetHash in pending.GetKeys())
            {
                Dictionary<int, List<ProtocolMessage>> waiting = pending[targetHash];
                foreach (int ownerHash in waiting.Keys)
                {
                    foreach (ProtocolMessage key in waiting[ownerHash])
                    {
                        // FontDictionary owners get a direct map write; other owners go through
                        // SwapItems, which also updates links.
                        IColumnLayout owner = (IColumnLayout)copies[ownerHash];
                        if (owner is FontDictionary)
                            ((FontDictionary)owner).GetEntries()[key] = copies[targetHash];
                        else
                            ((IColumnLayout)copies[ownerHash]).SwapItems(key, copies[targetHash]);
                    }
                }
            }
        }
        return copy;
    }

    private static IdentityComparer<ArrayNode> GetArrayComparer()
    {
        if (arrayComparer == null)
            arrayComparer = new IdentityComparer<ArrayNode>();
        return arrayComparer;
    }

    private static IdentityComparer<ConfigTable> GetTableComparer()
    {
        if (tableComparer == null)
            tableComparer = new IdentityComparer<ConfigTable>();
        return tableComparer;
    }

    private bool IsLinked(ArrayNode node)
    {
        return bindings.ContainsKey(node);
    }

    internal bool IsLinked(ConfigTable table)
    {
        return parentTables.ContainsKey(table);
    }

    /// <summary>
    /// A table is its own payload, which is how SetEntry and the constructors recognize nested
    /// tables.
    /// </summary>
    public override ConfigTable GetPayload()
    {
        return this;
    }

    public override bool IsTable()
    {
        return true;
    }
}
