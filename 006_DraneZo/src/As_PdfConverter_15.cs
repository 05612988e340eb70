/*
 * Groups several independent internal types used by the converter. NamedEntity stores a name, an
 * owner scope and read-only, hidden, locked and dirty flags, and its static Create builds one of
 * two binding subclasses from a script object and applies flags read from that object. SharedCache
 * is a lock-guarded static map from font to a per-identifier map of shape containers, and it
 * stores and returns entries only while enabled. BufferStream2 reads sequentially from a byte
 * block and exposes its fields by numeric identifier. GraphicsStateBalancer pairs save and restore
 * operators per page, and the remaining operation classes pop, peek and push values on an
 * ExecutionContext stack.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using System.Drawing;
using System.Collections.Concurrent;
using System.Reflection.Emit;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using uni = System.Text.Encoding;
using System.Data;
using System.Threading.Tasks;
using bmc = System.Diagnostics;
using fon = System.Text.Json;
using ens = System.Text.Encoding;
using dgd = System.Collections;
using System.Net.Http;
using glr = System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Json;
using Newtonsoft.Json;
using Microsoft.Extensions.AI;
using dan = Microsoft.Extensions.DataIngestion;
using mlm = Microsoft.ML;

/// <summary>
/// Abstract base for entities owned by a VariableScope; subclasses supply validation, cloning,
/// value access and the change result, while this base only stores the name, owner and flags.
/// </summary>
[System.Serializable]

internal abstract class NamedEntity
{
    private string name;

    private bool readOnly;

    private bool hidden;

    private bool locked;

    private VariableScope owner;

    /// <summary>
    /// Kept apart from the other flags because its accessors are virtual, so a subclass may
    /// override how it is read or set.
    /// </summary>
    private bool dirty;

    public abstract bool IsValid();

    public abstract NamedEntity Clone();

    public abstract Operand GetValue(VariableScope scope);

    public abstract void SetValue(VariableScope scope, Operand value);

    internal abstract ChangeKind CreateResult();

    #region "Initialization"

    /// <summary>
    /// Goes through SetOwner and SetName; neither setter checks its argument, so a null owner or
    /// name is stored as given.
    /// </summary>
    public NamedEntity(VariableScope owner, string name)
    {
        this.SetOwner(owner);
        this.SetName(name);
    }

    #endregion

    #region "Public methods"

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public bool IsReadOnly()
    {
        return this.readOnly;
    }

    public void SetReadOnly(bool value)
    {
        this.readOnly = value;
    }

    public bool IsHidden()
    {
        return this.hidden;
    }

    public void SetHidden(bool value)
    {
        this.hidden = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    public void SetLocked(bool value)
    {
        this.locked = value;
    }

    public VariableScope GetOwner()
    {
        return this.owner;
    }

    public void SetOwner(VariableScope value)
    {
        this.owner = value;
    }

    public virtual bool IsDirty()
    {
        return this.dirty;
    }

    protected virtual void SetDirty(bool value)
    {
        this.dirty = value;
    }

    /// <summary>
    /// Routes through the virtual SetDirty, so an override of SetDirty also sees calls made here.
    /// </summary>
    public virtual void MarkDirty()
    {
        this.SetDirty(true);
    }

    #endregion

    #region "Helper methods"

    /// <summary>
    /// Builds an entity from a script object. The operand's label must match one fixed kind,
    /// otherwise an ErrorInfoException is thrown with a message taken from the context's error
    /// messages. The kind of entity depends on one value key, and the optional flag, input and
    /// output keys are applied afterwards.
    /// </summary>
    internal static NamedEntity Create(IRenderContext3 owner, VariableScope connectionString, string name, Operand columnElement)
    {
        if (columnElement.GetLabel() != StringDecoder2.GetString(1580727742))
        {
            throw new ErrorInfoException(owner.GetErrorMessages().GetMessage(StringDecoder2.GetString(1580891945)));
        }
        else
        {
            // The cast relies on the label check above: an operand carrying that label is treated
            // as a ScriptValue.
            ScriptValue columnObject = (ScriptValue)columnElement;

            // Rejects combining the value key or the locked key with either the input or the
            // output key; for example, an object holding both the value key and the output key
            // throws here before anything is created.
            if ((columnObject.ContainsInScope(StringDecoder2.GetString(1580704460)) || columnObject.ContainsInScope(StringDecoder2.GetString(1580892114))) && (
                (columnObject.ContainsInScope(StringDecoder2.GetString(1580438273)) || columnObject.ContainsInScope(StringDecoder2.GetString(1580572031))))
                )
            {
                throw new ErrorInfoException(owner.GetErrorMessages().GetMessage(StringDecoder2.GetString(1580892131)));
            }

            NamedEntity column;

            if (columnObject.ContainsInScope(StringDecoder2.GetString(1580704460)))
            {
                column = new ValueBinding3(connectionString, name, columnObject[StringDecoder2.GetString(1580704460)]);
            }
            else 
            {
                // Without the value key the entity is a ValueBindingNode, the only type the later
                // SetInput and SetOutput casts accept; the check above ensures the input and
                // output keys only arrive on this branch.
                column = new ValueBindingNode(owner, connectionString, name);
            }

            Operand value;
            // Each flag key is optional; when present, the operand's truthiness sets the flag, and
            // when absent, the flag is left as the constructor left it.
            if (columnObject.TryGetValue(StringDecoder2.GetString(1580891749), out value)) 
            {
                column.SetReadOnly(value.IsTruthy());
            }

            if (columnObject.TryGetValue(StringDecoder2.GetString(1580891764), out value)) 
            {
                column.SetHidden(value.IsTruthy());
            }

            // The locked key read here can only be present when neither input nor output was
            // given, because of the combination check earlier.
            if (columnObject.TryGetValue(StringDecoder2.GetString(1580892114), out value))
            {
                column.SetLocked(value.IsTruthy());
            }

            // The input value must be a PropertySpec; any other operand type throws with its own
            // message before SetInput is reached. The output key below follows the same rule.
            if (columnObject.TryGetValue(StringDecoder2.GetString(1580572031), out value))
            {
                if (!(value is PropertySpec))
                {
                    throw new ErrorInfoException(owner.GetErrorMessages().GetMessage(StringDecoder2.GetString(1580891649)));
                }

                ((ValueBindingNode)column).SetInput((PropertySpec)value);
            }

            if (columnObject.TryGetValue(StringDecoder2.GetString(1580438273), out value))
            {
                if (!(value is PropertySpec))
                {
                    throw new ErrorInfoException(owner.GetErrorMessages().GetMessage(StringDecoder2.GetString(1580891711)));
                }

                ((ValueBindingNode)column).SetOutput((PropertySpec)value);
            }

            return column;
        }
    }

    #endregion
}

/// <summary>
/// The shared cache of shape containers, keyed by font and identifier.
/// </summary>
internal static class SharedCache
{
    /// <summary>
    /// Outer map from font to an inner map from identifier to container; it is created the first
    /// time the cache is enabled and stays allocated if the cache is later disabled.
    /// </summary>
    private static System.Collections.Generic.Dictionary<OpenTypeFont, System.Collections.Generic.Dictionary<uint, ShapeContainer>> usages;

    /// <summary>
    /// One lock guards every access to usages and to the inner per-font maps.
    /// </summary>
    private static object syncRoot = new object();

    /// <summary>
    /// Starts false, so Get returns null and Set does nothing until ExchangeEnabled(true) is
    /// called.
    /// </summary>
    private static bool enabled = false;

    /// <summary>
    /// Clears the cached entries.
    /// </summary>
    public static void Reset()
    {
        // Reset takes the lock and does nothing if usages has not been created yet.
        lock (syncRoot)
        {
            if (usages != null)
            {
                usages.Clear();
            }
        }
    }

    /// <summary>
    /// Sets the switch enabling the cache.
    /// </summary>
    /// <param name="value"><c>true</c> to enable the cache; otherwise, <c>false</c>.</param>
    /// <returns>The value of the setting before call.</returns>
    public static bool ExchangeEnabled(bool value)
    {
        // The swap and the lazy creation happen under one lock. Enabling again keeps the existing
        // map, so entries survive a disable and re-enable unless Reset is called; the first
        // ExchangeEnabled(true) returns false and a second returns true.
        lock (syncRoot)
        {
            bool result = enabled;
            
            enabled = value;
            
            if (enabled)
            {
                if (usages == null)
                {
                    usages = new System.Collections.Generic.Dictionary<OpenTypeFont, System.Collections.Generic.Dictionary<uint, ShapeContainer>>();
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Gets the switch enabling the cache.
    /// </summary>
    /// <returns><c>true</c> if the cache is enabled; otherwise, <c>false</c>.</returns>
    public static bool IsEnabled()
    {
        return enabled;
    }

    /// <summary>
    /// Gets the cached entry for a specified font and identifier.
    /// </summary>
    /// <param name="font">The font the entry belongs to.</param>
    /// <param name="id">The identifier of the entry.</param>
    /// <returns>The cached entry, or <c>null</c> if there is none.</returns>
    public static ShapeContainer Get(OpenTypeFont font, uint id)
    {
        // While disabled, returns null without taking the lock or creating anything.
        if (!enabled)
        {
            return null;
        }

        System.Collections.Generic.Dictionary<uint, ShapeContainer> sourceUsages;

        // The outer per-font dictionary and the inner lookup below are both accessed under the
        // lock, as Set writes to the same inner dictionary under the lock.
        lock (syncRoot)
        {
            // 1) Try to get dictionary for font
            if (!usages.TryGetValue(font, out sourceUsages))
            {
                // 2) Create dictionary if not exists
                sourceUsages = new System.Collections.Generic.Dictionary<uint, ShapeContainer>();
                // A lookup for an unknown font registers an empty inner map for it, so Get alone
                // grows usages by one entry per distinct font queried.
                usages.Add(font, sourceUsages);
            }
        }

        ShapeContainer result;

        // 3) Get data for specified identifier
        lock (syncRoot)
        {
            // TryGetValue leaves result null when the identifier is absent, which becomes the null
            // return.
            sourceUsages.TryGetValue(id, out result);
        }

        return result;
    }

    /// <summary>
    /// Stores the entry for a specified font and identifier.
    /// </summary>
    /// <param name="font">The font the entry belongs to.</param>
    /// <param name="id">The identifier we store the entry for.</param>
    /// <param name="value">The entry to store.</param>
    public static void Set(OpenTypeFont font, uint id, ShapeContainer value)
    {
        // Null values are ignored, so Set never caches null, and storing under an existing
        // identifier overwrites the earlier entry through the indexer.
        if (enabled && value != null)
        {
            lock (syncRoot)
            {
                // 1) Try to get dictionary for font
                System.Collections.Generic.Dictionary<uint, ShapeContainer> sourceUsages;
                if (!usages.TryGetValue(font, out sourceUsages))
                {
                    // 2) Create dictionary if not exists
                    sourceUsages = new System.Collections.Generic.Dictionary<uint, ShapeContainer>();
                    usages.Add(font, sourceUsages);
                }

                // 3) Set data for specified identifier
                sourceUsages[id] = value;
            }
        }
    }
}

/// <summary>
/// Holds a list of usage records.
/// </summary>
internal sealed class UsageHolder
{
    /// <summary>
    /// Gets or sets the collection of usage records.
    /// </summary>
    public System.Collections.Generic.IList<ApiRequestRecord> Usages
    {
        get { return this.usages; }
        set { this.usages = value; }
    }
    private System.Collections.Generic.IList<ApiRequestRecord> usages;

    /// <summary>
    /// Creates an instance with an empty list.
    /// </summary>
    public UsageHolder()
    {
        this.Usages = new System.Collections.Generic.List<ApiRequestRecord>();
    }

    /// <summary>
    /// Creates an instance with the specified list.
    /// </summary>
    /// <param name="usages">The record list.</param>
    public UsageHolder(System.Collections.Generic.List<ApiRequestRecord> usages)
    {
        // The given list reference is stored directly; a null argument leaves Usages null.
        this.Usages = usages;
    }
}

/// <summary>
/// Configuration node with a fixed name and two permitted child node types; ParentNode returns a
/// fresh instance of this type on every call.
/// </summary>
internal sealed class TypeNameOperation: ContainerNode2
{
    #region "Overriden methods"

    internal override ConfigNode ParentNode()
    {
        return new TypeNameOperation();
    }

    internal static string GetTypeName()
    {
        return StringDecoder2.GetString(1580922800);
    }

    internal override string GetName()
    {
        return GetTypeName();
    }

    /// <summary>
    /// Child names come from the static type names of CharacterTable and CatalogEntry, in that
    /// order.
    /// </summary>
    internal override string[] GetChildNames()
    {
        return new string[] { CharacterTable.GetStaticTypeName(), CatalogEntry.GetStaticTypeName() };
    }

    #endregion
}

/// <summary>
/// Reads sequentially from a range of a ByteBuffer's data array and exposes buffer, position,
/// remaining and length to the dynamic get and set methods by integer identifier.
/// </summary>
internal sealed class BufferStream2 : BufferBase
{
    /// <summary>
    /// The underlying array.
    /// </summary>
    public byte[] buffer;

    /// <summary>
    /// The index into underlying array.
    /// </summary>
    public int position;

    /// <summary>
    /// The number of bytes left to read.
    /// </summary>
    public int remaining;

    /// <summary>
    /// The number of bytes in the block.
    /// </summary>
    public int length;

    public BufferStream2(ByteBuffer source, OptionalValue<int> offset, OptionalValue<int> count)
    {
        InitializeBuffer(this, source, offset, count);
    }

    protected static void InitializeBuffer(BufferStream2 target, ByteBuffer source, OptionalValue<int> offset, OptionalValue<int> count)
    {
        // A missing offset defaults to 0 and a missing count to everything after the offset; for
        // example, a 100-byte source with offset 30 and no count gives count 70.
        if (!offset.HasValue)
        {
            offset = new OptionalValue<int>(0, true);
        }
        if (!count.HasValue)
        {
            count = new OptionalValue<int>(source.Length - offset.Value, true);
        }
        // The range check runs after the defaults: offset 30 with count 80 on a 100-byte source
        // throws, because 110 exceeds the length.
        if (offset.Value < 0 || count.Value < 0 || offset.Value + count.Value > source.Length)
        {
            throw WrappedException.Unwrap(ValueKind3.OutOfRange);
        }
        target.buffer = source.Data;
        target.position = offset.Value;
        target.remaining = count.Value;
        // length keeps the starting count while reads decrement remaining, so length minus
        // remaining is the number of bytes consumed by reads.
        target.length = count.Value;
    }

    /// <summary>
    /// Throws EndOfStreamException2 when remaining is zero instead of returning a sentinel;
    /// otherwise it consumes one byte, advancing position and reducing remaining together.
    /// </summary>
    public override int ReadByte()
    {
        if (this.remaining == 0)
        {
            throw WrappedException.Unwrap(new EndOfStreamException2());
        }
        else
        {
            this.remaining--;
            return this.buffer[this.position++];
        }
    }

    /// <summary>
    /// Validates the target range first, then clips count to remaining: asking for 50 bytes with 20
    /// remaining copies 20 bytes and returns 20.
    /// </summary>
    public override int Read(ByteBuffer target, int offset, int count)
    {
        if (offset < 0 || count < 0 || offset + count > target.Length)
        {
            throw WrappedException.Unwrap(ValueKind3.OutOfRange);
        }
        int num = this.remaining;
        if (count > num)
        {
            count = num;
        }

        // After clipping, a count of zero throws EndOfStreamException2; this includes a caller
        // that asks for zero bytes.
        if (count == 0)
        {
            throw WrappedException.Unwrap(new EndOfStreamException2());
        }

        Array.Copy(this.buffer, this.position, target.Data, offset, count);
        this.position += count;
        this.remaining -= count;
        return count;
    }

    /// <summary>
    /// Numeric setter dispatch: the three matching identifiers assign remaining, position or length
    /// after an int cast that truncates the double, so 12.9 becomes 12; every other identifier goes
    /// to the base.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 5393365:
                this.remaining = (int)value;
                return value;
            case 5594516:
                this.position = (int)value;
                return value;
        }

        if (id == 400509660)
        {
            this.length = (int)value;
            return value;
        }

        return base.GetDoubleWithFlag(name, id, value, flag);
    }

    /// <summary>
    /// Object setter for the same three identifiers plus 98, which replaces the buffer array;
    /// numeric fields convert through StringOps.ToInt32, and the input value is returned unchanged.
    /// </summary>
    public override object SetObjectWithFlag(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 400509660:
                this.length = StringOps.ToInt32(value);
                return value;
            case 5393365:
                this.remaining = StringOps.ToInt32(value);
                return value;
            case 5594516:
                this.position = StringOps.ToInt32(value);
                return value;
            case 98:
                this.buffer = (byte[])value;
                return value;
        }

        return base.SetObjectWithFlag(name, id, value, flag);
    }

    /// <summary>
    /// Getter dispatch split by magnitude: identifiers up to 5594516 return buffer, remaining or
    /// position, while larger ones return length or a TargetMethodBinding bound to this instance;
    /// an identifier unmatched in either branch reaches the base.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        if (id <= 5594516)
        {
            if (id == 98)
            {
                return this.buffer;
            }
            if (id == 5393365)
            {
                return this.remaining;
            }
            if (id == 5594516)
            {
                return this.position;
            }
        }
        else
        {
            switch (id)
            {
                case 243225909:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579382431), 243225909);
                case 1763375486:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579382447), 1763375486);
                case 400509660:
                    return this.length;
            }
        }
        
        return base.GetFlags(name, id, first, second, third);
    }

    /// <summary>
    /// Returns the three int fields as doubles; buffer is not reachable through this method.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool first, bool second)
    {
        if (id == 5393365)
        {
            return (double)this.remaining;
        }
        if (id == 5594516)
        {
            return (double)this.position;
        }
        if (id == 400509660)
        {
            return (double)this.length;
        }
        return base.GetNumberWithFlags(name, id, first, second);
    }

    /// <summary>
    /// Adds four names to the list before passing it on to the base.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579381272));
        names.Add(StringDecoder2.GetString(1580862208));
        names.Add(StringDecoder2.GetString(1580672397));
        names.Add(StringDecoder2.GetString(1580711592));
        base.SetHandler(names);
    }
}

/// <summary>
/// Checks and repairs the balance of graphics state save and restore operators on document pages.
/// </summary>
internal sealed class GraphicsStateBalancer
{
    private PdfXmlSerializer serializer;

    public GraphicsStateBalancer(PdfXmlSerializer serializer)
    {
        this.serializer = serializer;
    }

    private PdfXmlSerializer GetSerializer()
    {
        return serializer;
    }

    /// <summary>
    /// Scans each page's operators and tracks nesting depth, where GSave adds one and GRestore
    /// subtracts one. A restore that would take depth below zero is recorded by its one-based
    /// position, and depth is put back to zero. Leftover depth or any recorded restore writes a
    /// high-priority entry for that page and makes the result false, even when repair then runs.
    /// </summary>
    public bool BalanceGraphicsState(bool repair)
    {
        int depth;
        System.Collections.Generic.List<int> unmatched;
        int index, pageNumber, operatorIndex, count;
        bool result = true;
        unmatched = new System.Collections.Generic.List<int>();
        pageNumber = 1;
        foreach (DraneZo.Page page in serializer.GetDocument().Pages)
        {
            depth = 0;
            unmatched.Clear();
            operatorIndex = 1;
            foreach (DraneZo.Operator oper in page.Contents)
            {
                if (oper is DraneZo.Operators.GSave)
                    depth++;
                if (oper is DraneZo.Operators.GRestore)
                    depth--;
                if (depth < 0)
                {
                    unmatched.Add(operatorIndex);
                    depth++;
                }
                operatorIndex++;
            }
            if (depth > 0 || unmatched.Count > 0)
            {
                this.GetSerializer().WriteEntry(pageNumber, Priority.High, 1, StringDecoder2.GetString(1580898592));
                result = false;
            }

            // Repair appends one GRestore per unclosed save, then inserts a GSave at each recorded
            // position; appending at the end leaves those positions unchanged.
            if (repair == true)
            {
                if (depth > 0)
                {
                    for (count = 1; count <= depth; count++)
                    {
                        page.Contents.Add(new DraneZo.Operators.GRestore());
                    }
                }
                if (unmatched.Count > 0)
                {
                    // Inserts run from the last recorded position to the first, so each insertion
                    // leaves the earlier recorded positions where they were.
                    for (index = unmatched.Count - 1; index >= 0; index--)
                    {
                        int num = unmatched[index];
                        page.Contents.Insert(num, new DraneZo.Operators.GSave());
                    }
                }
            }
            pageNumber++;
        }
        return result;
    }
}

/// <summary>
/// Stack operation that fills the entries of the current segment table from values on the execution
/// stack.
/// </summary>
[System.Serializable]
internal sealed class ArrayInitializer : ByteReaderBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580668463);
    }

    public override bool Process(ExecutionContext a)
    {
        SegmentTable segments;

        // Uses the table selected by ByteReaderBase.SegmentIndex in the shared Current reader; the
        // length of its StartIndex array fixes how many entries are filled.
        segments = ByteReaderBase.Current.Segments[ByteReaderBase.SegmentIndex];
        int num = segments.StartIndex.Length;

        // Pops one item per entry and fills slots from the last toward the first, so the item on
        // top of the stack lands at index num - 1; with num 3 the loop writes indexes 2, 1 and 0.
        for (int j = 0; j <= num - 1; j++)
        {
            ProtocolMessage item = a.PopTyped();
            if (item is StringLiteral)
                segments.Values[num - 1 - j] = ((StringLiteral)item).GetText();
            else
                segments.Values[num - 1 - j] = ByteReaderBase.ReadLength((TextSegment2)item);

            // PeekAbei reads without popping. A size above one turns on multi-byte mode, and a
            // size above one whose text differs from one fixed string also sets HasCustomRange.
            var text = a.PeekAbei();
            int size = text.Size();
            if (size > 1)
                ByteReaderBase.Current.SetMultiByte(true);
            if (size > 1 && !text.ToText().Equals(StringDecoder2.GetString(1580220462)))
                ByteReaderBase.Current.HasCustomRange = true;
            int length = ByteReaderBase.ReadLength(text);

            // Start and end receive the same value, so each entry covers a single value, with kind
            // 1 and a count equal to the peeked size.
            segments.StartIndex[num - 1 - j] = length;
            segments.EndIndex[num - 1 - j] = length;
            segments.Kinds[num - 1 - j] = 1;
            segments.Counts[num - 1 - j] = size;
        }
        return true;
    }
}
/// <summary>
/// Stack operation that formats a number in a given base into an existing text segment and pushes
/// the written part.
/// </summary>
[System.Serializable]

internal sealed class ByteStringWriter: RecordFactory
{
    private bool initialized = false;

    public ByteStringWriter() {
        if (!(initialized))
        {
            this.InitializeTypes();
            initialized = true;
        }
    }
    public ByteStringWriter(
                  System.Runtime.Serialization.SerializationInfo info,
                    System.Runtime.Serialization.StreamingContext context) 
    {
        } 
    public override string GetKindName() {
        return StringDecoder2.GetString(1580235738);
    }
    private void InitializeTypes() {
        allowedTypes = new Type[3] { typeof(NumericValue3), typeof(IntegerValue6), typeof(TextSegment2) };
    }
    /// <summary>
    /// Peeks the target segment, the base and the number. Base 10 uses the number's summary text,
    /// base 36 uses EncodeBase36 on its int value, and any other base goes to Convert.ToString,
    /// which accepts only 2, 8, 10 and 16.
    /// </summary>
    public override bool Process(ExecutionContext a)
    {
        TextSegment2 count;
        IntegerValue6 baseVal;
        NumericValue3 retVal;

        count = a.PeekAbei();
        baseVal = a.PeekSsp();
        retVal = a.PeekDnh();

        try
        {
            byte[] temp;
            if(baseVal.GetIntValue() == 10)
            {
                temp = System.Text.Encoding.ASCII.GetBytes(retVal.GetSummary());
            }
            else if (baseVal.GetIntValue() == 36)
            {
                string str = RecordFactory.EncodeBase36(retVal.ToInt32());
                temp = System.Text.Encoding.ASCII.GetBytes(str);
            }
            else
            { 
                temp = System.Text.Encoding.ASCII.GetBytes(Convert.ToString(retVal.ToInt32(), baseVal.GetIntValue()));
            }

            // A result longer than the segment sends an error instead of truncating; 255 in base 2
            // needs 8 characters, so a segment of size 7 fails here.
            if (temp.Length > count.Size())
            {
                ProtocolMessage.SendError(a, new LabelProvider12());
            }
            else
            {
                // Characters are written as ASCII codes from index 0, and the pushed slice covers
                // only the written prefix.
                for (int j = 0; j < temp.Length; j++)
                    count.SetChar(j, (int)temp[j]);

                a.Push((ProtocolMessage)(count.Slice(0, temp.Length)));
            }
        }
        catch(Exception)
        {
            // Any exception from the conversion, such as an unsupported base passed to
            // Convert.ToString, leads to IsDebuggerAttached being called and the segment being
            // pushed unchanged.
            a.IsDebuggerAttached();
            a.Push((ProtocolMessage)count);
        }

        return true;
    }
}

/// <summary>
/// Stack operation that pops a key and then a table, and pushes whether the table's lookup for that
/// key is non-null.
/// </summary>
[System.Serializable]

internal sealed class NullCheckOperation : ProviderRegistry4
{
    private bool initialized = false;

    public NullCheckOperation() {
        if (!(initialized))
        {
            this.InitializeTypes();
            initialized = true;
        }
    }
    public NullCheckOperation(
                  System.Runtime.Serialization.SerializationInfo info,
                    System.Runtime.Serialization.StreamingContext context)
    { }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580225984);
    }
    private void InitializeTypes()
    {
        allowedTypes = new Type[2] { typeof(ConfigTable), typeof(ProtocolMessage) };
    }
    public override bool Process(ExecutionContext a)
    {
        ProtocolMessage key;
        ConfigTable table;

        // The key is popped before the table, so the table must sit beneath the key on the stack.
        key = a.PopTyped();
        table = a.PopTable();

        if (table.Lookup(key) != null)
            a.Push(true);
        else
            a.Push(false);

        return true;
    }
}

[System.Serializable]

internal sealed class TypeNameOperation2: DescriptorBase3
{
    public override string GetName() {

        return StringDecoder2.GetString(1581233941);
    }
}

/// <summary>
/// Holds a value, its source and target types and its options; the setters are private, so only the
/// constructor assigns the fields.
/// </summary>
internal sealed class ServiceRegistration : IBindingInfo
{
   
    private object value;
    private System.Type sourceType;
    private System.Type targetType;
    private ScalarStyle options;

    public ServiceRegistration(object value, System.Type sourceType, System.Type targetType, ScalarStyle options)
    {
        SetValue( value);
        // Both types are required and are checked in order, so a null source type throws before
        // the target type is examined; value and options are stored as given.
        if (sourceType != null)
        {
            SetSourceType( sourceType);
        }
        else
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579418870));
        }
        if (targetType != null)
        {
            SetTargetType( targetType);
        }
        else
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579418763));
        }
        SetOptions( options);
    }

    public object GetValue()
    {
        return this.value;
    }

    private void SetValue(object value)
    {
        this.value = value;
    }

    public System.Type GetSourceType()
    {
        return this.sourceType;
    }

    private void SetSourceType(System.Type value)
    {
        this.sourceType = value;
    }

    public System.Type GetTargetType()
    {
        return this.targetType;
    }

    private void SetTargetType(System.Type value)
    {
        this.targetType = value;
    }

    public ScalarStyle GetOptions()
    {
        return this.options;
    }

    private void SetOptions(ScalarStyle value)
    {
        this.options = value;
    }
}
