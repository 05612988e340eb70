/*
 * Holds small unrelated helpers for a document and rendering pipeline: bitmap snapshots,
 * dictionary deserialization, a bit-packed glyph grid, color mapping, a duplicate-Id rule and a
 * fixed node list. The serializable operator classes act on an EvalStack: each pops or peeks
 * operands, changes processor state or pushes a result, and returns true. Those with an
 * initialized flag fill the inherited operandTypes array in their constructor, so declared operand
 * types exist before the stack methods run. DictionaryReader gets an instance from a service
 * locator, adapts it to IDictionary if needed and then fills it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
internal sealed class PixelBuffer
{
    /// <summary>
    /// Copies the whole locked region, Stride * Height bytes, from unmanaged Scan0 into a managed
    /// array, so the pixels stay readable after the bitmap is unlocked. Stride includes row
    /// padding: a 10-pixel 24bpp row with stride 32 copies 32 bytes per row.
    /// </summary>
    public PixelBuffer(BitmapData data)
    {
        this.width = data.Width;
        this.height = data.Height;
        this.stride = data.Stride;
        int length = data.Stride * data.Height;
        this.pixels = new byte[length];
        Marshal.Copy(data.Scan0, this.pixels, 0, length);
    }
    /// <summary>
    /// Returns the internal array itself, so callers that write into it change this buffer's
    /// pixels.
    /// </summary>
    public byte[] GetPixels()
    {
        return this.pixels;
    }
    public int GetWidth()
    {
        return this.width;
    }
    public int GetHeight()
    {
        return this.height;
    }
    /// <summary>
    /// Row length in bytes including padding; a pixel's row starts at y * stride, not y * width *
    /// bytesPerPixel.
    /// </summary>
    public int GetStride()
    {
        return this.stride;
    }
    private readonly byte[] pixels;
    private readonly int height;
    private readonly int stride;
    private readonly int width;
}
internal sealed partial class DictionaryReader : IPredicate
{
    private readonly IServiceLocator serviceLocator;
    public DictionaryReader(IServiceLocator serviceLocator)
    {
        // The locator is required because every successful Test call resolves its result through
        // it.
        if (serviceLocator == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-843746980));
        }
        this.serviceLocator = serviceLocator;
    }
    /// <summary>
    /// Accepts any type with a closed IDictionary&lt;,&gt; in its hierarchy, or one assignable to
    /// non-generic IDictionary. Otherwise it returns false with a null result. On success the
    /// instance comes from the service locator, is filled by ReadEntries with the chosen key and
    /// value types, and is returned through result.
    /// </summary>
    bool IPredicate.Test(DeserializeContext context, Type encodedType, Func<DeserializeContext, Type, object> decode, out object result)
    {
        Type type;
        Type type2;
        IDictionary dictionary;
        // A non-null result is the closed generic dictionary type, whose two arguments give key
        // and value types, e.g. string and int for Dictionary<string,int>.
        Type type3 = TypeHierarchyHelper.FindGenericBaseType(encodedType, typeof(IDictionary<,>));
        if (type3 != null)
        {
            Type[] genericArguments = type3.GetGenericArguments();
            type = genericArguments[0];
            type2 = genericArguments[1];
            result = this.serviceLocator.GetService(encodedType);
            dictionary = result as IDictionary;
            // A generic dictionary need not implement non-generic IDictionary, so it is adapted
            // through DictionaryWrapper<K,V>, built by reflection with the located instance as its
            // only constructor argument; result still holds the original instance.
            if (dictionary == null)
            {
                dictionary = (IDictionary)Activator.CreateInstance(typeof(DictionaryWrapper<,>).MakeGenericType(new Type[] { type, type2 }), new object[] { result });
            }
        }
        else
        {
            if (!typeof(IDictionary).IsAssignableFrom(encodedType))
            {
                result = null;
                return false;
            }
            // Non-generic dictionaries carry no element types, so keys and values are decoded as
            // object.
            type = typeof(object);
            type2 = typeof(object);
            result = this.serviceLocator.GetService(encodedType);
            dictionary = (IDictionary)result;
        }
        this.ReadEntries(type, type2, context, decode, dictionary);
        return true;
    }
    /// <summary>
    /// Pairs a key and a value that may arrive in either order: the first call stores its half and
    /// sets hasPending, and the next call writes the pair into entry.target.Target. E.g. OnValue(1)
    /// then OnKey("a") sets Target["a"] = 1. hasPending is not cleared here, so every later call
    /// writes at once using the stored other half.
    /// </summary>
    private sealed class KeyValueWriter
    {
        internal void OnKey(object key)
        {
            if (this.hasPending)
            {
                this.entry.target.Target[key] = this.entry.value;
                return;
            }
            this.entry.key = key;
            this.hasPending = true;
        }
        internal void OnValue(object value)
        {
            if (this.hasPending)
            {
                this.entry.target.Target[this.entry.key] = value;
                return;
            }
            this.entry.value = value;
            this.hasPending = true;
        }
        public bool hasPending;
        public DictionaryReader.PendingEntry entry;
    }
    /// <summary>
    /// Holds one half of an entry and the shared target; each Store method completes the entry when
    /// the other half arrives.
    /// </summary>
    private sealed class PendingEntry
    {
        internal void StoreValueForKey(object key)
        {
            this.target.Target[key] = this.value;
        }
        internal void StoreKeyEntry(object value)
        {
            this.target.Target[this.key] = value;
        }
        public object value;
        public object key;
        public DictionaryReader.TargetHolder target;
    }
    /// <summary>
    /// Keeps the target dictionary in a reference object so several entries can share the same
    /// Target.
    /// </summary>
    private sealed class TargetHolder
    {
        public IDictionary Target;
    }
}
/// <summary>
/// Leaf node with no visitor work and no children; it emits the single code 93 and derives its key
/// name from the same code, so both must change together.
/// </summary>
internal sealed class PlaceholderSerializer : AttributeValue2
{
    protected internal override void VisitNode(Attribute3 node)
    {
    }
    public override IList<IByteBuffer> GetNodeChain()
    {
        // Returns null rather than an empty list, so callers must handle null.
        return null;
    }
    public override void Emit(Emitter4 emitter)
    {
        emitter.WriteCode(93);
    }
    public override string GetKeyName()
    {
        return AttributeValue2.ToHexString(93);
    }
}
internal static class ArgbColorMapper
{
    public static Color ToColor(ColorValue6 color)
    {
        // Empty maps to Color.Empty instead of converting its ARGB, since Color.FromArgb(0) is
        // transparent black, not Empty.
        if (color.IsEmpty())
        {
            return Color.Empty;
        }
        return Color.FromArgb(color.GetArgb());
    }
    public static ColorValue6 FromColor(Color color)
    {
        return new ColorValue6(color.ToArgb());
    }
}
internal sealed class DuplicateIdValidator : NamedProvider, IItemProvider
{
    public DuplicateIdValidator()
        : base(StringTable5.Lookup(-845017495), StringTable5.Lookup(-845017473))
    {
        base.AddGroup(StringTable5.Lookup(-845017587));
    }
    /// <summary>
    /// Groups elements from the named collection by Id and reports every element whose Id occurs
    /// more than once, one binding each; three elements sharing an Id give three bindings.
    /// </summary>
    internal override IList<ElementBinding> GetItems(Context4 operand)
    {
        List<ElementBinding> result = new List<ElementBinding>();
        NodeListBase nodes = operand.GetCollection(StringTable5.Lookup(-845017406));
        IEnumerable<Element6> elements = from x in nodes
                                         select x as Element6;
        // Keys use default ordinal string equality, so Ids differing only in case are not
        // duplicates, and null Ids group together.
        IEnumerable<Element6> duplicates = (from x in elements
                                            group x by x.Id into item
                                            where item.Count() > 1
                                            select item).SelectMany((IGrouping<string, Element6> x) => x);
        if (duplicates.Any())
        {
            IEnumerable<ObjectKindWrapper> wrappers = from x in duplicates
                                                      select new ObjectKindWrapper((HtmlElement)(object)x);
            foreach (ObjectKindWrapper item2 in wrappers)
            {
                result.Add(new ElementBinding(this, this.GetRuleName(), item2));
            }
        }
        // An empty list, never null, when there are no duplicates.
        return result;
    }
}
[System.Serializable]
internal sealed class RecordWriter2 : ProviderRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845032857);
    }
    /// <summary>
    /// Pushes four identical triples of 60, 0 and the settings item; the order within each triple
    /// and the count of four are what later pops see, so changing either shifts them all.
    /// </summary>
    public override bool Execute(EvalStack processor)
    {
        processor.Push(60);
        processor.Push(0);
        processor.Push((DocumentItem)this.settings);
        processor.Push(60);
        processor.Push(0);
        processor.Push((DocumentItem)this.settings);
        processor.Push(60);
        processor.Push(0);
        processor.Push((DocumentItem)this.settings);
        processor.Push(60);
        processor.Push(0);
        processor.Push((DocumentItem)this.settings);
        return true;
    }
}
[System.Serializable]
internal sealed class ValueWriter2 : FontEmbedder
{
    public override string GetFormatKey()
    {
        return StringTable5.Lookup(-845032717);
    }
    public override bool ThrowUnsupported(EvalStack processor)
    {
        // Pushes the processor's current item without popping anything.
        processor.Push((DocumentItem)processor.GetState().GetCurrentItem());
        return true;
    }
}
[System.Serializable]
internal sealed class ObjectReferenceSerializer2 : FontEmbedder
{
    private bool initialized;
    private NamedKey key;
    public ObjectReferenceSerializer2()
    {
        // A fresh instance always has initialized false, so both constructors set operandTypes to
        // a single NamedKey operand.
        if (!this.initialized)
        {
            this.InitializeOperandTypes();
            this.initialized = true;
        }
    }
    public ObjectReferenceSerializer2(NamedKey key)
    {
        if (!this.initialized)
        {
            this.InitializeOperandTypes();
            this.initialized = true;
        }
        this.key = key;
    }
    private void InitializeOperandTypes()
    {
        this.operandTypes = new Type[] { typeof(NamedKey) };
    }
    public override string GetReferenceKey()
    {
        return StringTable5.Lookup(-845029293);
    }
    /// <summary>
    /// Uses the key given at construction, or pops one from the stack when none is set. A resolved
    /// section is linked under the key in the session's default section and pushed; an unresolved
    /// one reports an error with a NullMarker and pushes nothing. The key is then cleared, so a
    /// constructor key is used only on the first call.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack processor)
    {
        if (this.key == null)
        {
            this.key = processor.PopNamedKey();
        }
        ConfigSection section = FontEmbedder.ResolveFont(processor, this.key);
        if (section == null)
        {
            DocumentItem.ReportError(processor, new NullMarker());
        }
        else
        {
            this.SetDefaultLink(processor.GetSessionState().GetDefaultSection(), this.key, section);
            processor.Push((DocumentItem)section);
        }
        this.key = null;
        return true;
    }
}
internal sealed class DotMatrix
{
    public DotMatrix(int zoom, double dpi)
    {
        this.dpi = dpi;
        this.zoom = zoom;
        // Converts a point size to device pixels at dpi / 72 pixels per point. E.g. zoom 12 at 300
        // dpi gives 50 pixels, so 7 byte columns (ceiling of 50 / 8) and 50 rows.
        this.pixelExtent = dpi * zoom / 72.0;
        this.byteColumns = (int)Math.Ceiling(this.pixelExtent / 8.0);
        this.rows = (int)Math.Ceiling(this.pixelExtent);
        // Indexed [column, row]; bit n of a byte is pixel 8 * column + n of that row.
        this.bits = new byte[this.byteColumns, this.rows];
        this.offsetX = 0;
        this.offsetY = 0;
    }
    public byte[,] GetBits()
    {
        return this.bits;
    }
    public double GetDpi()
    {
        return this.dpi;
    }
    public double GetPixelExtent()
    {
        return this.pixelExtent;
    }
    public int GetPoints()
    {
        return this.zoom;
    }
    public int GetOffsetX()
    {
        return this.offsetX;
    }
    public void SetOffsetX(int x)
    {
        this.offsetX = x;
    }
    public int GetOffsetY()
    {
        return this.offsetY;
    }
    public void SetOffsetY(int y)
    {
        this.offsetY = y;
    }
    public int GetStroke()
    {
        return this.stroke;
    }
    public void SetStroke(int stroke)
    {
        this.stroke = stroke;
    }
    /// <summary>
    /// Subtracts the offsets, drops negative coordinates, then splits x into byte column and bit by
    /// repeated subtraction of 8, the same as x / 8 and x % 8 for non-negative x. E.g. pX 19 with
    /// offset 0 sets bit 3 of column 2. Points past the grid are skipped by the bounds check.
    /// </summary>
    public void SetBit(int pX, int pY)
    {
        int num = pX - this.offsetX;
        int num2 = pY - this.offsetY;
        if (num >= 0 && num2 >= 0)
        {
            int num3 = 0;
            while (num >= 8)
            {
                num -= 8;
                num3++;
            }
            try
            {
                if (num3 < this.byteColumns && num2 < this.rows)
                {
                    ref byte ptr = ref this.GetBits()[num3, num2];
                    ptr |= (byte)(1 << num);
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
        }
    }
    private byte[,] bits;
    private int byteColumns;
    private int rows;
    private double dpi;
    private int zoom;
    private double pixelExtent;
    private int offsetX;
    private int offsetY;
    private int stroke;
}
internal sealed class ProviderDescriptor2 : VersionedProtocolBase
{
    internal override ConfigNode2 CreateNew()
    {
        return new ProviderDescriptor2();
    }
    internal static string GetDisplayName()
    {
        return StringTable5.Lookup(-844671644);
    }
    internal override string[] GetRequiredNames()
    {
        return new string[] { ConfigSource.GetDefaultName(), NameInfoProvider.GetFallbackName() };
    }
    internal override string GetProtocolName()
    {
        return ProviderDescriptor2.GetDisplayName();
    }
}
internal sealed class ItemCollection10 : NodeListBase
{
    internal ItemCollection10(IEnumerable<Node3> source)
    {
        // Copies the source into its own list, so later changes to the source are not seen.
        this.items = new List<Node3>(source);
    }
    public override Node3 this[int index]
    {
        get
        {
            // Indexes at or past the end return null instead of throwing; negative ones still
            // throw ArgumentOutOfRangeException from the list.
            if (index >= this.items.Count)
            {
                return null;
            }
            return this.items[index];
        }
    }
    public override int Length
    {
        get
        {
            return this.items.Count;
        }
    }
    public override IEnumerator<Node3> GetEnumerator()
    {
        return this.items.GetEnumerator();
    }
    private List<Node3> items;
}
[System.Serializable]
internal sealed class ExistenceCheckSerializer : RuleSetProvider
{
    private bool initialized;
    public ExistenceCheckSerializer()
    {
        if (!this.initialized)
        {
            this.InitializeOperandTypes();
            this.initialized = true;
        }
    }
    public override string GetExistenceKey()
    {
        return StringTable5.Lookup(-845025463);
    }
    private void InitializeOperandTypes()
    {
        this.operandTypes = new Type[]
        {
            typeof(ConfigSection),
            typeof(DocumentItem)
        };
    }
    /// <summary>
    /// Pops an item and pushes whether the binding now on top has an entry for it; the binding
    /// itself stays on the stack.
    /// </summary>
    public override bool ThrowNotSupported(EvalStack processor)
    {
        DocumentItem item = processor.PopItem();
        if (processor.PeekAsBinding().GetEntry(item) == null)
        {
            processor.Push(false);
        }
        else
        {
            processor.Push(true);
        }
        return true;
    }
}
[System.Serializable]
internal sealed class TypeNameSerializer : ProviderRegistry
{
    private bool initialized;
    public TypeNameSerializer()
    {
        if (!this.initialized)
        {
            this.InitializeOperandTypes();
            this.initialized = true;
        }
    }
    public override string GetName()
    {
        return StringTable5.Lookup(-844234706);
    }
    private void InitializeOperandTypes()
    {
        this.operandTypes = new Type[] { typeof(ActionTypeBase) };
    }
    public override bool Execute(EvalStack processor)
    {
        // Peeks rather than pops, so the operand stays on the stack, then applies its type name to
        // processor state.
        ActionTypeBase actionType = processor.PeekAsStringValue();
        processor.GetState().ApplyTypeName(actionType.GetTypeName());
        return true;
    }
}
[System.Serializable]
internal sealed class PageSizeSerializer : OperationSet
{
    internal readonly Size PageSize = new Size(792, 1224);
    public PageSizeSerializer()
    {
    }
    /// <summary>
    /// Deserialization constructor restores nothing; PageSize still comes from its field
    /// initializer, which runs in every constructor.
    /// </summary>
    public PageSizeSerializer(SerializationInfo info, StreamingContext context)
    {
    }
    public override string GetOperationName()
    {
        return StringTable5.Lookup(-844986958);
    }
    public override bool Execute(EvalStack processor)
    {
        this.ApplyViewportSize(processor, this.PageSize);
        return true;
    }
}
[System.Serializable]
internal sealed class ClassNameSerializer : ProviderRegistry
{
    private bool initialized;
    public ClassNameSerializer()
    {
        if (!this.initialized)
        {
            this.InitializeOperandTypes();
            this.initialized = true;
        }
    }
    public override string GetName()
    {
        return StringTable5.Lookup(-844232790);
    }
    private void InitializeOperandTypes()
    {
        this.operandTypes = new Type[] { typeof(ConfigSection) };
    }
    public override bool Execute(EvalStack processor)
    {
        // Reads a named text field from the binding on top without popping it, builds a color
        // transform from it and stores that in processor state.
        ColorTransform transform = KeyFactory.CreateTransform(processor.PeekAsBinding().GetText(StringTable5.Lookup(-845031286)));
        processor.GetState().SetColorTransform(transform);
        return true;
    }
}
[System.Serializable]
internal sealed class CallbackSerializer : ActionRegistry3
{
    private bool initialized;
    public CallbackSerializer()
    {
        if (!this.initialized)
        {
            this.InitializeOperandTypes();
            this.initialized = true;
        }
    }
    public override string GetCallbackKey()
    {
        return StringTable5.Lookup(-844232898);
    }
    private void InitializeOperandTypes()
    {
        this.operandTypes = new Type[]
        {
            typeof(ActionTypeBase),
            typeof(ActionTypeBase),
            typeof(ActionTypeBase),
            typeof(ActionTypeBase)
        };
    }
    public override bool Execute(EvalStack processor)
    {
        // Clears a named state property to null before applying the named matrix; the four
        // operands are declared as ActionTypeBase in InitializeOperandTypes.
        processor.GetState().SetProperty(StringTable5.Lookup(-844685094), null);
        this.ApplyNamedMatrix(processor);
        return true;
    }
}
