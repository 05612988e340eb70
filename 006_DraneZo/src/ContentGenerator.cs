/*
 * Holds several independent helpers. RectangleResizer maps the edges of Bounds onto the base
 * class's readouts and can stretch the rectangle toward the origin and end points. ModuleRegistry
 * keeps nodes and waiters per name, and hands the node list to each waiter once the name is
 * registered or completed, with no locking. ItemSequence4 writes colors as 4-byte entries.
 * GlyphKey resolves a printable dash for a font and is passed through a shared static gate when
 * created. AlphaBlender2 computes the exclusion blend on premultiplied colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Each readout is an edge of Bounds: RadiusA is the right edge (X+Width), RadiusB is Y, Skew is
/// the left X and Spacing is the bottom (Y+Height); the point readers apply the same mapping to
/// GetExtent().
/// </summary>
abstract class RectangleResizer : ShapeBase2
{
    protected override float ReadRadiusA()
    {
        // For X=10 and Width=5 this returns 15.
        return (Bounds.X + Bounds.Width);
    }

    protected override float ReadRadiusB()
    {
        return Bounds.Y;
    }

    protected override float ReadSkew()
    {
        return Bounds.X;
    }

    protected override float ReadSpacing()
    {
        return (Bounds.Y + Bounds.Height);
    }

    protected override float ReadPointAX()
    {
        RectangleF extent = GetExtent();
        return extent.X + extent.Width;
    }

    protected override float ReadPointAY()
    {
        return GetExtent().Y;
    }

    protected override float ReadPointBX()
    {
        return GetExtent().X;
    }

    protected override float ReadPointBY()
    {
        RectangleF extent = GetExtent();
        return extent.Y + extent.Height;
    }

    /// <summary>
    /// Returns the negated width, so Width 5 gives -5.
    /// </summary>
    protected override float __n7dda3dacf7fd34948a623423()
    {
        return -Bounds.Width;
    }

    protected override float ReadScale()
    {
        return Bounds.Height;
    }

    protected override bool IsFilled()
    {
        // True when the right edge is at or before GetEndX() and Y is at or past GetEndY(); with
        // right edge 15, Y 10 and end (20, 8) it returns true.
        return (ReadRadiusA() <= GetEndX() && ReadRadiusB() >= GetEndY());
    }

    /// <summary>
    /// The left edge must be at or past the origin X, and the bottom at or before the origin Y.
    /// </summary>
    protected override bool IsHollow()
    {
        return (ReadSkew() >= GetOriginX() && ReadSpacing() <= GetOriginY());
    }

    /// <summary>
    /// True when the origin lies right of the right edge or above Y; GrowTop then reaches it.
    /// </summary>
    protected override bool HasTopGrowth()
    {
        return (GetOriginX() > ReadRadiusA() || GetOriginY() < ReadRadiusB());
    }

    protected override bool HasBottomGrowth()
    {
        return (GetEndX() < ReadSkew() || GetEndY() > ReadSpacing());
    }

    /// <summary>
    /// Moves the right edge to GetOriginX() and the top to GetOriginY() while the bottom stays
    /// fixed. For X=0, Y=10, W=5, H=5 and origin (8,4): Width becomes 8, Height becomes 11, Y
    /// becomes 4, and the bottom stays at 15. Height must be updated before Y is overwritten,
    /// because it needs the old Y. Both edges move unconditionally, so an origin inside the
    /// rectangle shrinks it.
    /// </summary>
    protected override void GrowTop()
    {
        Bounds.Width = Bounds.Width + (GetOriginX() - (Bounds.X + Bounds.Width));
        Bounds.Height = Bounds.Height + (Bounds.Y - GetOriginY());
        Bounds.Y = GetOriginY();
    }

    /// <summary>
    /// Moves the bottom to GetEndY() and the left edge to GetEndX() while the right edge stays
    /// fixed. Width is computed before X is reassigned, because it needs the old X.
    /// </summary>
    protected override void GrowBottom()
    {
        Bounds.Height = Bounds.Height + (GetEndY() - (Bounds.Y + Bounds.Height));
        Bounds.Width = Bounds.Width + (Bounds.X - GetEndX());
        Bounds.X = GetEndX();
    }
}

/// <summary>
/// Three shared static instances built at type initialization with codes 1001 to 1003; the fields
/// are neither readonly nor guarded, so any caller can replace them.
/// </summary>
class PacketKinds
{
    public static ErrorInfo5 PacketOpen = new ErrorInfo5(1001, StringDecoder2.GetString(1580571493));
    public static ErrorInfo5 PacketRead = new ErrorInfo5(1002, StringDecoder2.GetString(1580571599));
    public static ErrorInfo5 PacketClose = new ErrorInfo5(1003, StringDecoder2.GetString(1580571541));
}

/// <summary>
/// Names move through two stages: MarkPending holds delivery back, and Complete or a first Register
/// delivers. completedNames and pendingNames are plain lists, so duplicates accumulate.
/// </summary>
class ModuleRegistry
{
    private Dictionary<string, List<LayoutNode9>> nodesByName = new Dictionary<string, List<LayoutNode9>>();
    private Dictionary<string, List<ISymbolProvider>> waitersByName = new Dictionary<string, List<ISymbolProvider>>();
    private List<string> pendingNames = new List<string>();
    private List<string> completedNames = new List<string>();

    public ModuleRegistry() { }

    /// <summary>
    /// Only the first node for a name creates its list, receives AddDeclaredName and may trigger
    /// delivery to waiters. Later nodes are appended once each, with no notification; use
    /// NotifyDependents to redeliver.
    /// </summary>
    public void Register(string name, LayoutNode9 node)
    {
        List<LayoutNode9> valueList;
        if (!nodesByName.TryGetValue(name, out valueList))
        {
            valueList = new List<LayoutNode9>();
            nodesByName.Add(name, valueList);
            valueList.Add(node);
            node.AddDeclaredName(name);
            if (!pendingNames.Contains(name))
                NotifyWaiters(name, valueList);
        }
        else if (!valueList.Contains(node))
        {
            valueList.Add(node);
        }
    }

    /// <summary>
    /// Duplicates are allowed; List.Remove in Complete drops one occurrence, so a name marked twice
    /// stays pending after a single Complete.
    /// </summary>
    public void MarkPending(string name)
    {
        pendingNames.Add(name);
    }

    /// <summary>
    /// The name is always added to completedNames. Waiters are served only if the name was pending,
    /// and each receives the current node list, which is null if nothing was registered under that
    /// name. The waiter list is then dropped, so each waiter is served at most once.
    /// </summary>
    public void Complete(string name)
    {
        completedNames.Add(name);
        if (pendingNames.Contains(name))
        {
            pendingNames.Remove(name);
            List<LayoutNode9> valueList;
            nodesByName.TryGetValue(name, out valueList);
            List<ISymbolProvider> valueList2;
            waitersByName.TryGetValue(name, out valueList2);
            if (null != valueList2)
            {
                foreach (ISymbolProvider waiter in valueList2)
                {
                    waiter.Collect(name, valueList);
                }
                waitersByName.Remove(name);
            }
        }
    }

    public bool IsCompleted(string name)
    {
        return completedNames.Contains(name);
    }

    /// <summary>
    /// The dictionary entry is removed during the loop, but the list being enumerated is not
    /// changed, so every waiter is still visited. completedNames gains one entry per waiter served.
    /// Nothing happens while the name is pending.
    /// </summary>
    private void NotifyWaiters(string name, List<LayoutNode9> valueList)
    {
        List<ISymbolProvider> valueList2;
        if (waitersByName.TryGetValue(name, out valueList2))
        {
            foreach (ISymbolProvider waiter in valueList2)
            {
                if (!pendingNames.Contains(name))
                {
                    waiter.Collect(name, valueList);
                    completedNames.Add(name);
                    waitersByName.Remove(name);
                }
            }
        }
    }

    /// <summary>
    /// Redelivers every name the node reports that already has registered nodes; a null names array
    /// does nothing.
    /// </summary>
    public void NotifyDependents(LayoutNode9 node)
    {
        string[] names = node.Names();
        if (null != names)
        {
            foreach (string name in names)
            {
                List<LayoutNode9> valueList;
                if (nodesByName.TryGetValue(name, out valueList) && valueList.Count > 0)
                {
                    NotifyWaiters(name, valueList);
                }
            }
        }
    }

    /// <summary>
    /// Returns the registry's own list, so changes the caller makes to it change the registry. An
    /// unknown name gets a fresh empty list. A null name returns an empty list while the registry
    /// is empty, but TryGetValue throws once the registry has entries.
    /// </summary>
    public List<LayoutNode9> GetHandlers(string name)
    {
        if (null != nodesByName && nodesByName.Count > 0)
        {
            List<LayoutNode9> valueList;
            if (nodesByName.TryGetValue(name, out valueList))
            {
                return valueList;
            }
        }
        return new List<LayoutNode9>();
    }

    /// <summary>
    /// Returns the earliest node registered under the name, or null when there is none; GetLast
    /// returns the newest.
    /// </summary>
    public LayoutNode9 GetFirst(string name)
    {
        List<LayoutNode9> valueList = GetHandlers(name);
        if (null != valueList && valueList.Count > 0)
        {
            return valueList[0];
        }

        return null;
    }

    public LayoutNode9 GetLast(string name)
    {
        List<LayoutNode9> valueList = GetHandlers(name);
        if (null != valueList && valueList.Count > 0)
        {
            return valueList[valueList.Count - 1];
        }

        return null;
    }

    /// <summary>
    /// Only queues the waiter. A name that is already registered is not delivered until
    /// NotifyDependents or Complete runs for it.
    /// </summary>
    public void AddWaiter(string name, ISymbolProvider waiter)
    {
        List<ISymbolProvider> valueList;
        if (!waitersByName.TryGetValue(name, out valueList))
        {
            valueList = new List<ISymbolProvider>();
            waitersByName.Add(name, valueList);
        }

        valueList.Add(waiter);
    }
}

/// <summary>
/// Keeps the name in eqwd and the element in target. The first override ignores its argument; the
/// second copies the stored name into eqwe.
/// </summary>
class NamedBinding5 : ModelBase
{
    public NamedBinding5(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = eqwd;
    }
}
/// <summary>
/// A flat holder with no validation. Subsystem is 16-bit and every other field is 32-bit.
/// </summary>
class ImageHeader3
{
    protected uint BaseAddress;
    protected uint EntryPoint;
    protected uint CodeSize;
    protected uint DataSize;
    protected ushort Subsystem;
    protected uint Flags;
    protected uint Alignment;
    protected uint MinimumSize;
    protected uint MaximumSize;
    protected uint Checksum;
    protected uint Reserved;
    protected uint Count;
    protected uint Version;

    public uint GetBaseAddress()
    {
        return BaseAddress;
    }

    public void SetBaseAddress(uint value)
    {
        BaseAddress = value;
    }

    public uint GetEntryPoint()
    {
        return EntryPoint;
    }

    public void SetEntryPoint(uint value)
    {
        EntryPoint = value;
    }

    public uint GetCodeSize()
    {
        return CodeSize;
    }

    public void SetCodeSize(uint value)
    {
        CodeSize = value;
    }

    public uint GetDataSize()
    {
        return DataSize;
    }

    public void SetDataSize(uint value)
    {
        DataSize = value;
    }

    public ushort GetSubsystem()
    {
        return Subsystem;
    }

    public void SetSubsystem(ushort value)
    {
        Subsystem = value;
    }

    public uint GetFlags()
    {
        return Flags;
    }

    public void SetFlags(uint value)
    {
        Flags = value;
    }

    public uint GetAlignment()
    {
        return Alignment;
    }

    public void SetAlignment(uint value)
    {
        Alignment = value;
    }

    public uint GetMinimumSize()
    {
        return MinimumSize;
    }

    public void SetMinimumSize(uint value)
    {
        MinimumSize = value;
    }

    public uint GetMaximumSize()
    {
        return MaximumSize;
    }

    public void SetMaximumSize(uint value)
    {
        MaximumSize = value;
    }

    public uint GetChecksum()
    {
        return Checksum;
    }

    public void SetChecksum(uint value)
    {
        Checksum = value;
    }

    public uint GetReserved()
    {
        return Reserved;
    }

    public void SetReserved(uint value)
    {
        Reserved = value;
    }

    public uint GetCount()
    {
        return Count;
    }

    public void SetCount(uint value)
    {
        Count = value;
    }

    public uint GetVersion()
    {
        return Version;
    }

    public void SetVersion(uint value)
    {
        Version = value;
    }
}
/// <summary>
/// Carries kind, index and the owning LookupTable4. The virtual members are no-ops returning empty
/// or zero values, which subclasses override.
/// </summary>
class ComponentRecord2
{
    private ushort kind;
    private ushort index;
    private LookupTable4 owner;

    internal ComponentRecord2(LookupTable4 table)
    {
        owner = table;
    }

    /// <summary>
    /// Chains to the table constructor, so owner is set before kind and index.
    /// </summary>
    internal ComponentRecord2(ushort kindValue, ushort indexValue, LookupTable4 table)
        : this(table)
    {
        kind = kindValue;
        index = indexValue;
    }

    internal LookupTable4 GetOwner()
    {
        return owner;
    }

    public ushort GetKind()
    {
        return kind;
    }

    internal void SetKind(ushort value)
    {
        kind = value;
    }

    public ushort GetIndex()
    {
        return index;
    }

    internal void SetIndex(ushort value)
    {
        index = value;
    }

    internal virtual void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
    }

    internal virtual void GetBytes(out byte[] data, out uint length)
    {
        data = new byte[0];
        length = 0;
    }

    /// <summary>
    /// Returns false only for kind 3 with an index other than 4: (3,1) gives false, while (3,4) and
    /// (1,0) give true.
    /// </summary>
    internal bool IsCodePagePending()
    {
        if (kind == 3 && index != 4)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Kind 3 with index 4 converts the UTF-16 bytes into a code page. That code page is reachable
    /// only after CodePagesEncodingProvider is registered, which is done on every call. Every other
    /// pair returns the UTF-16 code unit as two bytes in machine byte order; 'A' becomes 41 00 on
    /// little-endian hosts.
    /// </summary>
    internal byte[] EncodeChar(char value)
    {
        if (kind == 3 && index == 4)
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringDecoder2.GetString(1580466394));
            byte[] bs = System.Text.Encoding.Unicode.GetBytes(new char[]{ value });
            return System.Text.Encoding.Convert(System.Text.Encoding.Unicode, encoding, bs);
        }

        return BitConverter.GetBytes((short)value);
    }

    internal virtual void OnRange(uint start, uint end)
    {
    }

    internal virtual void OnSize(uint size)
    {
    }

    public virtual uint Translate(uint code)
    {
        return 0;
    }

    public virtual List<uint> GetOffsets()
    {
        return new List<uint>();
    }

    internal virtual void Reset()
    {
    }

    internal virtual void Apply(LookupTable4.TableEntry entry)
    {
    }
}
/// <summary>
/// Eight bytes on disk: Begin then Length, each a little-endian Int32; the reader constructor and
/// WriteTo use the same order, so values round-trip.
/// </summary>
class Range3
{
    internal int Begin;
    internal int Length;

    internal Range3(int begin, int length)
    {
        Begin = begin;
        Length = length;
    }

    internal Range3(BinaryReader reader)
    {
        Begin = reader.ReadInt32();
        Length = reader.ReadInt32();
    }

    internal void WriteTo(BinaryWriter writer)
    {
        writer.Write(Begin);
        writer.Write(Length);
    }
}
abstract class ItemSequence4
{
    private bool bigEndian;
    public abstract ColorValue8[] GetItems();

    public abstract void SetItems(ColorValue8[] items);

    public abstract int GetCount();

    public abstract object GetTag();

    public ItemSequence4()
    {
        bigEndian = false;
    }

    /// <summary>
    /// Writes 4 bytes per entry; a null array writes nothing. A null entry becomes four zero bytes.
    /// Otherwise the channel returned by __n2e4c… comes first when bigEndian is set and last when
    /// it is not, green stays in the middle, and a zero pad byte follows.
    /// </summary>
    internal virtual void Serialize(BinaryWriterWrapper writer)
    {
        if (GetItems() != null)
        {
            foreach (ColorValue8 color in GetItems())
            {
                if (color == null)
                {
                    writer.Write(new byte[4], 0, 4);
                }
                else
                {
                    if (bigEndian)
                    {
                        writer.Write((byte)color.__n2e4c44959093216ebbebe95d());
                        writer.Write((byte)color.GetGreen());
                        writer.Write((byte)color.__n7b71f5b84305f2e9ddfa1880());
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)color.__n7b71f5b84305f2e9ddfa1880());
                        writer.Write((byte)color.GetGreen());
                        writer.Write((byte)color.__n2e4c44959093216ebbebe95d());
                        writer.Write((byte)0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a new array in reverse order, so [a,b,c] becomes [c,b,a], and replaces the items with
    /// it; it throws if the items are null.
    /// </summary>
    internal void ReverseItems()
    {
        int count = GetItems().Length;
        ColorValue8[] reversed = new ColorValue8[count];

        for (int i = 0; i < count; i++)
        {
            reversed[count - i - 1] = GetItems()[i];
        }

        SetItems(reversed);
    }

    /// <summary>
    /// Only ArrayHolder and Palette2 are updated; other subclasses ignore the call. An index past
    /// the end is clamped, so it overwrites the last slot. A negative index is not clamped and
    /// throws.
    /// </summary>
    public virtual void SetItem(ColorValue8 color, int index)
    {
        if (this is ArrayHolder || this is Palette2)
        {
            if (index > (GetItems().Length - 1))
            {
                index = (GetItems().Length - 1);
            }

            GetItems()[index] = color;
        }
    }

    /// <summary>
    /// An index past the end returns a new ColorValue8(0,0,0) instead of throwing; a negative index
    /// still throws.
    /// </summary>
    public virtual ColorValue8 __n4514872972cfc64c08ffca8e(int index)
    {
        if (index > (GetItems().Length - 1))
        {
            return new ColorValue8(0, 0, 0);
        }

        return GetItems()[index];
    }

    public bool IsBigEndian()
    {
        return bigEndian;
    }

    public void SetBigEndian(bool value)
    {
        bigEndian = value;
    }

    /// <summary>
    /// The copy is shallow: the target gets a new array, but the ColorValue8 objects in it are
    /// shared.
    /// </summary>
    protected virtual void CopyItemsTo(ItemSequence4 target)
    {
        if (GetItems() != null)
        {
            ColorValue8[] copy = new ColorValue8[GetItems().Length];
            Array.Copy(GetItems(), copy, GetItems().Length);
            target.SetItems(copy);
        }
    }

    /// <summary>
    /// Most subclasses compare equal to any instance with the same runtime type name, whatever
    /// their items. ArrayHolder and Palette2 fall back to object.Equals, which is reference
    /// equality.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (!(obj is ItemSequence4))
        {
            return false;
        }

        ArrayHolder holder = this as ArrayHolder;
        if (GetType().FullName.Equals(obj.GetType().FullName) && holder == null && !(this is Palette2))
        {
            return true;
        }

        if (holder != null || this is Palette2)
        {
            if (base.Equals(obj))
            {
                return true;
            }
        }

        return false;
    }
}
/// <summary>
/// Groups seven parts read from a ParseContext. Equality is by part reference, and the hash is
/// cached after first use.
/// </summary>
class GlyphKey
{
    private int hashCache;
    public TextValue5 FirstPart;
    public TextValue5 SecondPart;
    public TextValue5 ThirdPart;
    public InternedKey Separator;
    public CachedChar Layout;
    public NumberFactory StartMark;
    public NumberFactory EndMark;
    private static PermissionGate keyGate = new PermissionGate();
    /// <summary>
    /// The fallbacks are U+002D hyphen-minus, then U+2212 minus sign.
    /// </summary>
    private static char hyphen = (char)0x002d;
    private static char minusSign = (char)0x2212;

    private GlyphKey(TextValue5 first, TextValue5 second, TextValue5 third, InternedKey separator, CachedChar layout, NumberFactory startMark, NumberFactory endMark)
    {
        FirstPart = first;
        SecondPart = second;
        ThirdPart = third;
        Separator = separator;
        Layout = layout;
        StartMark = startMark;
        EndMark = endMark;
    }

    /// <summary>
    /// Reads the seven parts by fixed ids and casts them, which throws if an entry has another
    /// type. It returns whatever keyGate.Filter gives back, not necessarily the new object.
    /// </summary>
    public static GlyphKey Create(ParseContext context)
    {
        TextValue5 first = (TextValue5)context.alau(134), second = (TextValue5)context.alau(81), third = (TextValue5)context.alau(218);
        InternedKey separator = (InternedKey)context.alau(116);
        CachedChar layout = (CachedChar)context.alau(117);
        NumberFactory startMark = (NumberFactory)context.alau(120), endMark = (NumberFactory)context.alau(121);
        GlyphKey key = new GlyphKey(first, second, third, separator, layout, startMark, endMark);
        GlyphKey shared = (GlyphKey)keyGate.Filter(key);
        return shared;
    }

    /// <summary>
    /// Uses Layout's character if the font has a glyph for it, otherwise the hyphen, then the minus
    /// sign, and as a last resort a space. A font lacking the character and U+002D but having
    /// U+2212 yields U+2212.
    /// </summary>
    public char ResolveChar(GlyphMetrics metrics)
    {
        char char2 = Layout.ToChar();
        if (metrics.HasGlyph(char2))
        {
            return char2;
        }

        char char3 = char2;
        if (metrics.HasGlyph(hyphen))
        {
            char3 = hyphen;
        }
        else if (metrics.HasGlyph(minusSign))
        {
            char3 = minusSign;
            GuessGame game = metrics.GetMetrics() as GuessGame;
            if (null != game && StringDecoder2.GetString(1580718664).Equals(game.GetHiddenWord()))
            {
            }
        }
        else
        {
            char3 = (char)0x0020;
            ITextProvider provider = metrics.GetMetrics();
            if (provider is GuessGame)
            {
                GuessGame game = (GuessGame)provider;
                StringDecoder2.GetString(1581148967).Equals(game.GetHiddenWord());
            }
        }
        return char3;
    }

    /// <summary>
    /// Measures the resolved character rather than Layout's, so the width matches the glyph
    /// actually drawn.
    /// </summary>
    public int MeasureChar(GlyphMetrics metrics)
    {
        char char2 = ResolveChar(metrics);
        return metrics.MeasureChar(char2);
    }

    /// <summary>
    /// Every part is compared by reference, so two keys built from equal but distinct part objects
    /// are unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }

        GlyphKey other = obj as GlyphKey;
        if (null != other && ReferenceEquals(other.FirstPart, FirstPart) && ReferenceEquals(other.SecondPart, SecondPart) && ReferenceEquals(other.ThirdPart, ThirdPart) && ReferenceEquals(other.Separator, Separator) && ReferenceEquals(other.Layout, Layout) && ReferenceEquals(other.StartMark, StartMark) && ReferenceEquals(other.EndMark, EndMark))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A cached value of 0 means the hash has not been computed yet, so a hash that works out to 0
    /// is recomputed on every call.
    /// </summary>
    public override int GetHashCode()
    {
        if (hashCache == 0)
        {
            int hash = 17;
            hash = 37 * hash + (null == FirstPart ? 0 : FirstPart.GetHashCode());
            hash = 37 * hash + (null == ThirdPart ? 0 : ThirdPart.GetHashCode());
            hash = 37 * hash + (null == SecondPart ? 0 : SecondPart.GetHashCode());
            hash = 37 * hash + (null == Separator ? 0 : Separator.GetHashCode());
            hash = 37 * hash + (null == Layout ? 0 : Layout.GetHashCode());
            hash = 37 * hash + (null == StartMark ? 0 : StartMark.GetHashCode());
            hash = 37 * hash + (null == EndMark ? 0 : EndMark.GetHashCode());
            hashCache = hash;
        }

        return hashCache;
    }
}
/// <summary>
/// Both overloads compute the exclusion blend on premultiplied colors: the color terms are scaled
/// by alpha, and the result stays premultiplied.
/// </summary>
class AlphaBlender2 : TransformBase
{
    public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
    {
        // Takes premultiplied source s and backdrop b. Source 1 and backdrop 1, both with alpha 1,
        // give 1+1-2+0+0 = 0. Source 1 and backdrop 0, both with alpha 1, give 1.
        System.Func<float, float, float> func = (source, backdrop) =>
            source * backdropAlpha + backdrop * sourceAlpha - 2f * source * backdrop + source * (1f - backdropAlpha) + backdrop * (1f - sourceAlpha);

        resultRed = func(sourceRed * sourceAlpha, backdropRed * backdropAlpha);
        resultGreen = func(sourceGreen * sourceAlpha, backdropGreen * backdropAlpha);
        resultBlue = func(sourceBlue * sourceAlpha, backdropBlue * backdropAlpha);
        // Union alpha: for 0.5 and 0.5 the result is 0.75.
        resultAlpha = sourceAlpha + backdropAlpha - (sourceAlpha * backdropAlpha);
    }

    /// <summary>
    /// Uses the same formula as the scalar overload, with W as alpha; cs1 * cs2 multiplies
    /// component by component.
    /// </summary>
    public override System.Numerics.Vector4 Transform(System.Numerics.Vector4 color1, System.Numerics.Vector4 color2)
    {
        float alpha1 = color1.W;
        float alpha2 = color2.W;

        System.Numerics.Vector3 cs1 = new System.Numerics.Vector3(color1.X, color1.Y, color1.Z) * alpha1;
        System.Numerics.Vector3 cs2 = new System.Numerics.Vector3(color2.X, color2.Y, color2.Z) * alpha2;

        return new System.Numerics.Vector4 (cs1 * alpha2 + cs2 * alpha1 - cs1 * cs2 * 2 + cs1 * (1 - alpha2) + cs2 * (1 - alpha1), (alpha1 + alpha2) - (alpha1 * alpha2));
    }
}
