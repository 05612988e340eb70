/*
 * Wraps a document dictionary so its entries can be read and written through keys fetched from
 * StringTable5, with several small helpers alongside: a key normalizer, a 256-sample interpolated
 * curve, enum casts, a size holder and visitors that emit numeric codes. In SignatureFieldInfo
 * nearly every accessor first checks Properties() for a key and either converts the entry or
 * returns null. Setters update an entry in place, replace it, or add it. The header, bitmap data,
 * thumbnail, metadata and view wrappers are built lazily into fields and reused on later calls.
 * The metadata object is serialized by SaveArchive into a stream whose reference is stored back in
 * the dictionary.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Each accessor goes through Properties(), which returns AsDictionary() anew on every call, so
/// reads see the current entries. The cached wrapper fields do not see later edits.
/// </summary>
internal sealed class SignatureFieldInfo : IPropertyOwner, CatalogObject, IFlowNode, PdfObject, INodeContainer
{
    /// <summary>
    /// Lazily created wrappers. Once set, only thumbnail is ever reset, by ClearThumbnail; the
    /// others stay for the life of the object.
    /// </summary>
    private IQueryNode header;
    private IStyleSheet2 bitmapData;
    private IAttributeMap thumbnail;
    private XmpMetadata archive;
    private ResourceSet view;
    /// <summary>
    /// Only View() takes this lock; the other caches are filled without it.
    /// </summary>
    private object viewLock = new object();

    /// <summary>
    /// Reuses the container, depth and index of the given node, so the wrapper sits at the same
    /// position as that node.
    /// </summary>
    public SignatureFieldInfo(IFlowNode a) : base((INodeContainer)a, a.GetDepth(), a.GetIndex()) { }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedNodeCollection Properties()
    {
        return AsDictionary();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public INamedValue FindProperty()
    {
        // Returns null when the key is absent, rather than an empty name.
        if (Properties().Contains(StringTable5.Lookup(-844230471)))
        {
            return Properties().Get(StringTable5.Lookup(-844230471)).AsName();
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetProperty(INamedValue a)
    {
        // When the entry exists, its text is copied into the existing name object, so anything
        // already holding that object sees the new text. Otherwise a itself is added, and a must
        // be non-null on the update path.
        if (Properties().Contains(StringTable5.Lookup(-844230471)))
        {
            INamedValue current = Properties()[StringTable5.Lookup(-844230471)].AsName();
            current.SetText(a.GetText());
            return;
        }
        Properties().Add(StringTable5.Lookup(-844230471), (PdfObject)a);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IRuleCollection Header()
    {
        // Built on the first call from the entry's reference and never refreshed, so replacing the
        // entry later has no effect on the returned object.
        if (header == null)
        {
            header = PdfObjectFactory.CreateQueryNode(Properties().Get(StringTable5.Lookup(-844731467)).AsReference());
        }
        return header;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ImageSource6 Image()
    {
        // An absent entry yields the default ImageSource6 rather than null.
        if (Properties().Contains(StringTable5.Lookup(-845039436)))
        {
            return MathHelper.ParseImageSource(Properties().Get(StringTable5.Lookup(-845039436)).AsName().GetName());
        }
        return default(ImageSource6);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetImage(ImageSource6 a)
    {
        INamedValue name = PdfObjectFactory.CreateName(MathHelper.FormatImageSource(a));
        // If the existing entry is a reference, the new name is attached to its target via
        // SetNext, which keeps the indirection. A direct or missing entry is simply overwritten by
        // Set.
        if (Properties().Contains(StringTable5.Lookup(-845039436)))
        {
            if (Properties().Get(StringTable5.Lookup(-845039436)).IsReference())
            {
                Properties().Get(StringTable5.Lookup(-845039436)).AsReference().SetNext(name);
                return;
            }
        }
        Properties().Set(StringTable5.Lookup(-845039436), (PdfObject)name);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ResourceSet View()
    {
        // Double-checked creation: the second null test inside the lock stops two threads from
        // both building a ResourceSet.
        if (view == null)
        {
            lock (viewLock)
            {
                if (view == null)
                {
                    view = new ResourceSet(AsDictionary());
                }
            }
        }
        return view;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public INamedNodeCollection ChildProperties()
    {
        // Returns null when the entry is absent; SetNamedProperty relies on that null to know it
        // must create the nested dictionary.
        if (Properties().Contains(StringTable5.Lookup(-844160903)))
        {
            return Properties().Get(StringTable5.Lookup(-844160903)).AsDictionary();
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public INamedNodeCollection MetaProperties()
    {
        if (Properties().Contains(StringTable5.Lookup(-845039475)))
        {
            return Properties().Get(StringTable5.Lookup(-845039475)).AsDictionary();
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IItemList3 Text()
    {
        if (Properties().Contains(StringTable5.Lookup(-845039291)))
        {
            return Properties().Get(StringTable5.Lookup(-845039291)).AsArray();
        }
        return null;
    }
    public IElementCollection ReadPageInfo()
    {
        PdfObject value = ContentValue();
        // Yields null both for a missing entry and for a dictionary value, even though
        // SetContentValue accepts dictionaries.
        if (value == null || !value.IsArray())
        {
            return null;
        }
        return PdfObjectFactory.CreateElementCollection(value.AsArray());
    }
    public void WritePageInfo(IElementCollection a)
    {
        SetContentValue(a);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public PdfObject ContentValue()
    {
        if (Properties().Contains(StringTable5.Lookup(-845039273)))
        {
            return Properties().Get(StringTable5.Lookup(-845039273));
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetContentValue(PdfObject a)
    {
        // Passing null removes the entry. Any other value must convert to an array or a
        // dictionary, or an ArgumentException is thrown before the dictionary is touched.
        if (a == null)
        {
            Properties().Remove(StringTable5.Lookup(-845039273));
            return;
        }
        if (a.AsArray() == null && a.AsDictionary() == null)
        {
            throw new ArgumentException();
        }
        if (Properties().Contains(StringTable5.Lookup(-845039273)))
        {
            Properties().Set(StringTable5.Lookup(-845039273), a);
            return;
        }
        Properties().Add(StringTable5.Lookup(-845039273), a);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public INamedNodeCollection SafeProperties()
    {
        // Any exception raised while reading or converting the entry is swallowed and reported as
        // null.
        try
        {
            return Properties().Contains(StringTable5.Lookup(-845039252)) ? Properties().Get(StringTable5.Lookup(-845039252)).AsDictionary() : null;
        }
        catch (Exception)
        {
            return null;
        }
    }
    public IStyleSheet2 LoadBitmapData(bool a)
    {
        // With a stored dictionary entry, that entry is wrapped. Without one and with a true, a
        // new style sheet is created, wrapped in an indirect object numbered by
        // GetStyle().NextObjectNumber() with generation 0, and added by reference. With a false,
        // null is returned and nothing is cached, so a later call with true can still create it.
        if (bitmapData == null)
        {
            if (Properties().Contains(StringTable5.Lookup(-845039371)) && Properties()[StringTable5.Lookup(-845039371)].AsDictionary() != null)
            {
                bitmapData = PdfObjectFactory.CreateStyleSheet(Properties().Get(StringTable5.Lookup(-845039371)).AsDictionary());
            }
            else if (a)
            {
                bitmapData = PdfObjectFactory.CreateStyleSheet((INodeContainer)this);
                IFlowNode reference = PdfObjectFactory.CreateIndirectObject(this, GetStyle().NextObjectNumber(), 0, (PdfObject)bitmapData);
                Properties().Add(StringTable5.Lookup(-845039371), (PdfObject)reference);
            }
            else
            {
                return null;
            }
        }
        return bitmapData;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IStyleSheet2 BitmapDataOrLoad()
    {
        // Same outcome as LoadBitmapData(true): an existing dictionary entry is wrapped here, and
        // otherwise creation is delegated.
        if (bitmapData == null)
        {
            if (Properties().Contains(StringTable5.Lookup(-845039371)) && Properties()[StringTable5.Lookup(-845039371)].AsDictionary() != null)
            {
                bitmapData = PdfObjectFactory.CreateStyleSheet(Properties().Get(StringTable5.Lookup(-845039371)).AsDictionary());
            }
            else
            {
                return LoadBitmapData(true);
            }
        }
        return bitmapData;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IAttributeMap Thumbnail()
    {
        // The entry must convert to a dictionary. A reference value is wrapped through its
        // reference and a direct one through its dictionary. While no such entry exists, every
        // call returns null.
        if (thumbnail == null && Properties().Contains(StringTable5.Lookup(-845047637)) && Properties()[StringTable5.Lookup(-845047637)].AsDictionary() != null)
        {
            PdfObject value = Properties().Get(StringTable5.Lookup(-845047637));
            if (value.IsReference())
            {
                thumbnail = PdfObjectFactory.CreateAttributeMap(value.AsReference());
            }
            else
            {
                thumbnail = PdfObjectFactory.CreateAttributeMap(value.AsDictionary());
            }
        }
        return thumbnail;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public INamedNodeCollection Metadata()
    {
        if (Properties().Contains(StringTable5.Lookup(-845039367)))
        {
            return Properties().Get(StringTable5.Lookup(-845039367)).AsDictionary();
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IFlowNode Element()
    {
        if (Properties().Contains(StringTable5.Lookup(-845039235)))
        {
            return Properties().Get(StringTable5.Lookup(-845039235)).AsReference();
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public Appearance Resource()
    {
        return Properties().Attributes();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetResource(Appearance a)
    {
        // A null argument is ignored. Otherwise the cached metadata is replaced by parsing the
        // decoded stream; nothing is written back to the dictionary.
        if (a == null)
        {
            return;
        }
        archive = new XmpMetadata(a.GetStreamData().GetDecodedStream());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public XmpMetadata Archive()
    {
        // With a resource, metadata is parsed from its decoded stream, rewound to the start. If
        // that stream is null, archive stays null and null is returned. Without a resource, empty
        // metadata is created and saved at once, so the next call finds the stream.
        if (archive == null)
        {
            if (Resource() != null)
            {
                // The stream data object is disposed once parsing finishes. Resource() is
                // re-evaluated for each use inside this block.
                using (Resource().GetStreamData())
                {
                    Stream stream = Resource().GetStreamData().GetDecodedStream();
                    if (stream != null)
                    {
                        stream.Seek(0L, SeekOrigin.Begin);
                        archive = new XmpMetadata(stream);
                    }
                }
            }
            else
            {
                archive = new XmpMetadata();
                SaveArchive(archive, false);
            }
        }
        return archive;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetArchive(XmpMetadata a)
    {
        // The new metadata is both cached and serialized. Passing false means an existing entry
        // that is not a stream is left in place.
        archive = a;
        SaveArchive(archive, false);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object ActiveValue()
    {
        if (Properties().Contains(StringTable5.Lookup(-844172271)))
        {
            return Properties().Get(StringTable5.Lookup(-844172271));
        }
        return null;
    }
    public void SaveArchive(XmpMetadata a, bool b)
    {
        Appearance stream = null;
        IFlowNode reference;
        // An existing entry that resolves to a stream is reused. If it does not resolve to a
        // stream and b is true, the referenced object is removed from the store.
        if (Properties().Contains(StringTable5.Lookup(-844168768)))
        {
            reference = Properties().Get(StringTable5.Lookup(-844168768)).AsReference();
            if (reference != null)
            {
                stream = reference.AsStream();
                if (stream == null & b)
                {
                    GetStyle().RemoveObject(reference);
                }
            }
        }
        // The metadata is serialized fully into memory first, so the bytes are ready before a
        // stream is created or re-encoded.
        MemoryStream data = new MemoryStream();
        a.SaveNode(data, 0);
        // With no reusable stream, a new one is made from the bytes. Otherwise the existing stream
        // is re-encoded with the codec for the default FilterKind and a fresh parameter
        // dictionary.
        if (stream == null)
        {
            stream = PdfObjectFactory.CreateStream(this, default(FilterKind), data.ToArray(), true);
        }
        else
        {
            ICodec2 codec = ArrayFactory.Create(default(FilterKind));
            CipherFactory.Create(default(FilterKind));
            INamedNodeCollection parameters = new PdfDictionary((INodeContainer)stream);
            stream.GetStreamData().Encode(codec, parameters, data);
        }
        // Stores the stream's reference under the entry, then marks the stream dictionary with two
        // name entries taken from StringTable5.
        Properties().Add(StringTable5.Lookup(-844168768), (PdfObject)stream.GetReference());
        ((INamedNodeCollection)stream).Set(StringTable5.Lookup(-844737472), (PdfObject)new PdfName(StringTable5.Lookup(-844168768)));
        ((INamedNodeCollection)stream).Set(StringTable5.Lookup(-845039016), (PdfObject)new PdfName(StringTable5.Lookup(-844165830)));
    }
    private void ClearArchiveReference(bool a)
    {
        // Acts only when a is true and the entry resolves to a reference. It then builds an
        // IPropertyOwner holding PdfNull at that reference's depth and index.
        if (a && Properties().Contains(StringTable5.Lookup(-844168768)))
        {
            IFlowNode reference = Properties().Get(StringTable5.Lookup(-844168768)).AsReference();
            if (reference != null)
            {
                new IPropertyOwner((INodeContainer)reference, reference.GetDepth(), reference.GetIndex(), new PdfNull());
            }
        }
    }
    public void SaveArchive(byte[] a, bool b)
    {
        // The bytes are stored as given, without going through XmpMetadata, and Set replaces any
        // previous entry.
        Appearance stream = PdfObjectFactory.CreateStream(this, default(FilterKind), a, true);
        ClearArchiveReference(b);
        Properties().Set(StringTable5.Lookup(-844168768), (PdfObject)stream.GetReference());
        ((INamedNodeCollection)stream).Set(StringTable5.Lookup(-844737472), (PdfObject)new PdfName(StringTable5.Lookup(-844168768)));
        ((INamedNodeCollection)stream).Set(StringTable5.Lookup(-845039016), (PdfObject)new PdfName(StringTable5.Lookup(-844165830)));
    }
    public void ClearThumbnail()
    {
        // Resetting the cache as well makes the next Thumbnail() call re-read the dictionary
        // instead of returning the old wrapper.
        AsDictionary().Remove(StringTable5.Lookup(-845047637));
        thumbnail = null;
    }
    public void SetNamedProperty(string a, PdfObject b)
    {
        // Null or empty names are ignored. The nested dictionary is created and attached on first
        // use, and existing names are overwritten rather than duplicated.
        if (string.IsNullOrEmpty(a)) { return; }
        INamedNodeCollection children = ChildProperties();
        if (children == null)
        {
            children = PdfObjectFactory.CreateDictionary(this, default(bool?));
            children.Add(a, b);
            Properties().Add(StringTable5.Lookup(-844160903), (PdfObject)children);
            return;
        }
        if (children.Contains(a))
        {
            children.Set(a, b);
            return;
        }
        children.Add(a, b);
    }
}

/// <summary>
/// Maps arbitrary strings onto a fixed set of eleven keys read from StringTable5.
/// </summary>
internal static class KeyNormalizer
{
    public static bool IsKnownKey(string a)
    {
        if (a == StringTable5.Lookup(-844173422)
            || a == StringTable5.Lookup(-844723545)
            || a == StringTable5.Lookup(-844465403)
            || a == StringTable5.Lookup(-844735445)
            || a == StringTable5.Lookup(-844465388)
            || a == StringTable5.Lookup(-844465371)
            || a == StringTable5.Lookup(-844465355)
            || a == StringTable5.Lookup(-844465211)
            || a == StringTable5.Lookup(-844465194)
            || a == StringTable5.Lookup(-844465177))
        {
            return true;
        }
        return a == StringTable5.Lookup(-844465176);
    }
    /// <summary>
    /// Unknown or null input falls back to the first key checked in IsKnownKey. For example, any
    /// string outside the set returns that default key.
    /// </summary>
    public static string NormalizeKey(string a)
    {
        string key = StringTable5.Lookup(-844173422);
        if (IsKnownKey(a)) { key = a; }
        return key;
    }
}

internal sealed class PrimaryAction : GuardedOperation
{
    protected override void Execute()
    {
        // Expects the context to be a StringArrayCommand. With any other context, command is null
        // and the next line fails.
        StringArrayCommand command = GetContext() as StringArrayCommand;
        GetCurrentHandler().Apply(command.GetValues());
    }
}

internal sealed class FactoryProduct184 : NameProvider9
{
    protected override string DisplayName()
    {
        return StringTable5.Lookup(-844676806);
    }
}

internal class ValueNode4 : ChildNode4
{
    /// <summary>
    /// Two raw bytes. WriteTo prints the first as a number and the second as a character.
    /// </summary>
    private byte first;
    private byte second;
    /// <summary>
    /// c selects the Nested item kind instead of Simple.
    /// </summary>
    internal ValueNode4(byte a, byte b, bool c = false) : base(c ? ItemKind.Nested : ItemKind.Simple)
    {
        first = a;
        second = b;
    }

    internal byte GetFirst()
    {
        return first;
    }
    internal byte GetSecond()
    {
        return second;
    }
    internal void SetSecond(byte a)
    {
        second = a;
    }
    internal void WriteTo(DocumentPrinter a)
    {
        // Writes the prefix, then first as an integer, a space, and second cast to a char. For
        // example, first 12 and second 65 give "12 A" after the prefix.
        a.AppendPrefixed(StringTable5.Lookup(-843645176)).AppendInt(first).AppendChar(' ').AppendChar((char)second);
    }
}

internal sealed class CurveLookup2 : IScaler
{
    /// <summary>
    /// Precomputed samples of a piecewise-linear curve through the input points, spread evenly over
    /// 256 slots.
    /// </summary>
    private float[] table = new float[256];
    internal CurveLookup2(float[] a)
    {
        int count = a.Length;
        for (int i = 0; i < 256; i++)
        {
            // Example with a = {0, 1, 0.5}: i = 128 gives position 256/255 ≈ 1.0039, lower 1,
            // upper 2, so the sample is 1 + 0.0039 × (0.5 − 1) ≈ 0.998. The array needs at least
            // one element. With exactly one, every slot holds a[0] because upper is clamped to
            // count − 1.
            float position = i * (count - 1) / 255f;
            int lower = (int)Math.Floor(position);
            int upper = lower + 1 > count - 1 ? count - 1 : lower + 1;
            table[i] = a[lower] + (position - lower) * (a[upper] - a[lower]);
        }
    }
    public float Scale(float a)
    {
        // Input must lie in 0..1 or the index falls outside the table. Math.Round rounds halves to
        // even, so 0.5 maps to 127.5 and then to slot 128.
        return table[(int)Math.Round(a * 255f)];
    }
}

internal sealed class IssueReport : Destination
{
    public override void FormatEntry(string a, string b, int c, int d, string e, bool f)
    {
        string key = b;
        string value = e;
        // Only entries whose key matches one looked-up key are rewritten. The key is swapped for
        // another, and the value becomes the part of a looked-up string before its first '|',
        // followed by a second string and the original value.
        if (b == StringTable5.Lookup(-844114651))
        {
            value = string.Concat(StringTable5.Lookup(-844114514).Substring(0, StringTable5.Lookup(-844114514).IndexOf('|')), StringTable5.Lookup(-844871914), e);
            key = StringTable5.Lookup(-844114306);
        }
        base.FormatEntry(a, key, c, d, value, f);
    }
}

internal sealed class AcceptFilter : Filter<EmitContext>
{
    public override bool Accepts(EmitContext a)
    {
        // Accepts only contexts flagged as top level; all others are filtered out.
        return a.GetIsTopLevel();
    }
}

internal static class HatchExtensions
{
    /// <summary>
    /// Plain numeric casts in both directions. No range check is made, so a value undefined in the
    /// target enum passes through unchanged.
    /// </summary>
    internal static HatchStyle ToHatchStyle(this HatchKind2 a)
    {
        return (HatchStyle)a;
    }
    internal static HatchKind2 ToHatchKind(this HatchStyle a)
    {
        return (HatchKind2)a;
    }
}

internal sealed class Dimensions4
{
    /// <summary>
    /// Both values are zero until set. Only code in the same assembly can change them.
    /// </summary>
    private int width;
    private int height;
    public int GetWidth()
    {
        return width;
    }
    internal void SetWidth(int a)
    {
        width = a;
    }
    public int GetHeight()
    {
        return height;
    }
    internal void SetHeight(int a)
    {
        height = a;
    }
}

internal sealed class HeaderVisitor : AttributeValue2
{
    /// <summary>
    /// Throws InvalidCastException if the context is not also an IIndexedCollection. After clearing
    /// its items, the entry is marked handled.
    /// </summary>
    public override void ApplyEntry(RenderContext2 a)
    {
        ((IIndexedCollection)(object)a).GetItems().Clear();
        a.SetHandled(true);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Title()
    {
        // Title and Emit both use code 116; change them together to keep the display and the
        // output consistent.
        return AttributeValue2.ToHexString(116);
    }
    public override void Emit(Emitter4 a)
    {
        a.WriteCode(116);
    }
    protected internal override void VisitNode(Attribute3 a)
    {
    }
}

internal sealed class FooterVisitor : AttributeValue2
{
    public override void ApplyEntry(RenderContext2 a)
    {
        ((FontLookup)(object)a.GetFontLookup()).CommitPending();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Title()
    {
        // Title and Emit share code 84 in the same way as HeaderVisitor.
        return AttributeValue2.ToHexString(84);
    }
    public override void Emit(Emitter4 a)
    {
        a.WriteCode(84);
    }
    protected internal override void VisitNode(Attribute3 a)
    {
    }
}

internal sealed class CodeValueSource : RegionPropertyList
{
    /// <summary>
    /// The element name comes from StringTable5, and the node kind is the fixed value 82.
    /// </summary>
    public override string GetElementName()
    {
        return StringTable5.Lookup(-844764315);
    }
    public override int GetNodeKind()
    {
        return 82;
    }
}
