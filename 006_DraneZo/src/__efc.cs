/*
 * Gathers several separate internal helpers. The first is an element handler that builds a
 * DraneZo.Image from a path and sizing options and writes layout structure attributes for it. It
 * is followed by a span record holding start, length and level, and by a base for page layout
 * state that reads its size and nearest tagged ancestor from a content stream. Next comes a
 * read-only decompression stream that either hands reads to a native inflater or runs a managed
 * inflate loop over a 4192-byte buffer. The last two are a holder that lazily decrypts an embedded
 * resource and creates invokers on one shared host, and a diff sink that orders and validates
 * operations, repeating while the validator asks.
 */
using System;
using System.IO;

/// <summary>
/// BeginElement creates the image and EndElement finishes it, so the image field carries state
/// between the two calls. Because BeginElement clears the path, HasContent still reports true
/// between the calls only through the open image.
/// </summary>
internal sealed class ImageElementWriter : ElementHandler
{
    private DraneZo.Image image;
    private string imagePath;
    private double? targetDpi;
    private double? fixedWidth;
    private double? fixedHeight;
    private DraneZo.Tagged.PositionSettings positionSettings;

    internal string GetImagePath() { return imagePath; }
    internal void SetImagePath(string a) { imagePath = a; }
    internal double? GetTargetDpi() { return targetDpi; }
    internal void SetTargetDpi(double? a) { targetDpi = a; }
    internal double? GetFixedWidth() { return fixedWidth; }
    internal void SetFixedWidth(double? a) { fixedWidth = a; }
    internal double? GetFixedHeight() { return fixedHeight; }
    internal void SetFixedHeight(double? a) { fixedHeight = a; }

    /// <summary>
    /// Does nothing unless a path is set. A target DPI wins over a fixed size, and a fixed size is
    /// applied only when both width and height are set. Example with no factor from the context
    /// chain: 72 / 300 gives a scale of 0.24. If the chain yields a factor of 2, 144 / 300 gives
    /// 0.48.
    /// </summary>
    internal override void BeginElement()
    {
        if (!string.IsNullOrEmpty(GetImagePath()))
        {
            image = new DraneZo.Image();
            image.File = GetImagePath();
            if (GetTargetDpi().HasValue)
            {
                double dpi = 72.0;
                if (TaggingContext.hhkp().eyvu().gaia().hirr.__nbe00f80a8a02ec9ce78ec975().__n1ef92031afdf5f452ddb272f() != null)
                    dpi *= TaggingContext.hhkp().eyvu().gaia().hirr.__nbe00f80a8a02ec9ce78ec975().__n1ef92031afdf5f452ddb272f().__na3203aad24dea82351963274();
                image.ImageScale = dpi / GetTargetDpi().Value;
            }
            else if (GetFixedWidth().HasValue)
            {
                if (GetFixedHeight().HasValue)
                {
                    image.FixWidth = GetFixedWidth().Value;
                    image.FixHeight = GetFixedHeight().Value;
                }
            }
            // Each position setting is copied one field at a time onto the image.
            if (GetPositionSettings() != null)
            {
                image.HorizontalAlignment = GetPositionSettings().HorizontalAlignment;
                image.Margin = GetPositionSettings().Margin;
                image.VerticalAlignment = GetPositionSettings().VerticalAlignment;
                image.IsFirstParagraphInColumn = GetPositionSettings().IsFirstParagraphInColumn;
                image.IsKeptWithNext = GetPositionSettings().IsKeptWithNext;
                image.IsInNewPage = GetPositionSettings().IsInNewPage;
                image.IsInLineParagraph = GetPositionSettings().IsInLineParagraph;
            }
            // Marks the current structure element's Layout attributes with block placement, but
            // only when a current element exists.
            if (TaggingContext.hhli() != null)
            {
                DraneZo.LogicalStructure.StructureAttributes layoutAttrs = TaggingContext.hhli().Attributes.GetAttributes(DraneZo.LogicalStructure.AttributeOwnerStandard.Layout);
                DraneZo.LogicalStructure.StructureAttribute placementAttr =
                    new DraneZo.LogicalStructure.StructureAttribute(DraneZo.LogicalStructure.AttributeKey.Placement);
                placementAttr.SetNameValue(DraneZo.LogicalStructure.AttributeName.Placement_Block);
                layoutAttrs.SetAttribute(placementAttr);
            }
            // Gives the image the current MCID and adds it to the context's collection. Clearing
            // the path afterwards keeps a repeated BeginElement from adding the same picture
            // twice.
            image.hhem(TaggingContext.MCID);
            TaggingContext.hhlj().Add(image);
            SetImagePath(null);
        }
    }

    /// <summary>
    /// Records a BBox from image.hhel() and sets Width and Height to Auto on the current structure
    /// element. Setting image to null then ends the window in which SetHyperlink and HasContent see
    /// the image.
    /// </summary>
    internal override void EndElement()
    {
        if (image != null)
        {
            if (TaggingContext.hhli() != null)
            {
                DraneZo.LogicalStructure.StructureAttributes layoutAttrs = TaggingContext.hhli().Attributes.GetAttributes(DraneZo.LogicalStructure.AttributeOwnerStandard.Layout);
                DraneZo.LogicalStructure.StructureAttribute bBoxAttr =
                    new DraneZo.LogicalStructure.StructureAttribute(DraneZo.LogicalStructure.AttributeKey.BBox);
                DraneZo.LogicalStructure.StructureAttribute widthAttr =
                    new DraneZo.LogicalStructure.StructureAttribute(DraneZo.LogicalStructure.AttributeKey.Width);
                DraneZo.LogicalStructure.StructureAttribute heightAttr =
                    new DraneZo.LogicalStructure.StructureAttribute(DraneZo.LogicalStructure.AttributeKey.Height);
                bBoxAttr.SetRectangleValue(image.hhel());
                widthAttr.SetNameValue(DraneZo.LogicalStructure.AttributeName.Width_Auto);
                heightAttr.SetNameValue(DraneZo.LogicalStructure.AttributeName.Height_Auto);
                layoutAttrs.SetAttribute(bBoxAttr);
                layoutAttrs.SetAttribute(widthAttr);
                layoutAttrs.SetAttribute(heightAttr);
            }
            image = null;
        }
    }

    /// <summary>
    /// A hyperlink attaches only between BeginElement and EndElement. Outside that window it is
    /// ignored.
    /// </summary>
    internal override void SetHyperlink(DraneZo.Hyperlink a)
    {
        if (image != null)
            image.Hyperlink = a;
    }

    /// <summary>
    /// True while a path is waiting for BeginElement or an image is open and EndElement has not
    /// run.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override bool HasContent()
    {
        if (!string.IsNullOrEmpty(GetImagePath())) return true;
        if (image != null) return true;
        return false;
    }

    public DraneZo.Tagged.PositionSettings GetPositionSettings() { return positionSettings; }
    public void SetPositionSettings(DraneZo.Tagged.PositionSettings a) { positionSettings = a; }
}

/// <summary>
/// Holds a start index, a length and a level. GetLength, GetLengthValue and GetSpanLength all
/// return the same length field. name stays null until SetName is called.
/// </summary>
internal class ElementRange : INodeVisitor
{
    private string name;

    private bool isFlagged;

    private int level;

    private int startIndex;

    private int length;

    /// <summary>
    /// a is the start index, b the length and e the level, while c and d go to the base
    /// constructor. The flag starts false unless the six-argument overload sets it.
    /// </summary>
    public ElementRange(int a, int b, int c, int d, int e)
        : base(c, d)
    {
        isFlagged = false;
        startIndex = a;
        length = b;
        level = e;
    }

    public ElementRange(int a, int b, int c, int d, int e, bool f)
        : this(a, b, c, d, e)
    {
        isFlagged = f;
    }

    public virtual string GetName() { return name; }
    public virtual int GetLength() { return length; }
    public virtual int GetLevel() { return level; }
    public virtual int GetStartIndex() { return startIndex; }
    public virtual int GetLengthValue() { return length; }
    public virtual void SetName(string a) { name = a; }
    public virtual void SetStartIndex(int a) { startIndex = a; }
    public virtual void SetLength(int a) { length = a; }
    /// <summary>
    /// Adds to the current length rather than replacing it. For example, a length of 5 extended by
    /// 3 becomes 8.
    /// </summary>
    public virtual void ExtendLength(int a) { length += a; }
    public int GetSpanLength() { return length; }
}

internal abstract class PageLayoutState
{
    private ContentStream2 content;

    private int width;

    private int height;

    private int cursorX;

    private int cursorY;

    private int depth;

    private int baseIndex;

    private TaggedElement parentTag;

    /// <summary>
    /// Width and base index come straight from the stream. Height falls back to a second source
    /// only when the first gives 0. Depth is taken from the nearest tagged ancestor when one
    /// exists, and otherwise from the stream's table chain. Both cursors start at 0.
    /// </summary>
    public PageLayoutState(ContentStream2 a)
    {
        content = a;
        width = a.fscp();
        baseIndex = a.cjqj();
        height = content.cjqi().bsse();
        if (height == 0)
            height = content.eqgv().bsyr();
        parentTag = FindParentTag(a);
        if (parentTag != null)
            depth = parentTag.GetDepth();
        else
            depth = a.GetTable().fstt().ambv().gtdc();
    }

    public ContentStream2 GetContent() { return content; }
    internal TaggedElement GetParentTag() { return parentTag; }
    internal virtual void OnAttached(PageLayoutState a, int b, int c) { }
    public int GetCursorX() { return cursorX; }
    public void SetCursorX(int a) { cursorX = a; }
    public int GetContentIndex() { return content.cjqw(); }
    public void SetContentIndex(int a) { content.cjqx(a); }
    public int GetCursorY() { return cursorY; }
    /// <summary>
    /// Also pushes the new Y onto the content stream, so the two stay in step.
    /// </summary>
    public void SetCursorY(int a) { cursorY = a; content.cjqv(a); }
    public int GetWidth() { return width; }
    public int GetHeight() { return height; }
    /// <summary>
    /// For example, cursorX 10 with width 100 gives a right edge of 110.
    /// </summary>
    public int GetRightEdge() { return cursorX + width; }
    public int GetBottomEdge() { return cursorY + height; }
    public int GetDepth() { return depth; }
    public void SetDepth(int a) { depth = a; }
    internal int GetBaseIndex() { return baseIndex; }

    /// <summary>
    /// Walks the GetNext chain recursively, starting after a rather than at a itself. Returns the
    /// first TaggedElement it meets, or null when the chain ends.
    /// </summary>
    private TaggedElement FindParentTag(IDocumentElement a)
    {
        IDocumentElement parent = a.GetNext();
        if (parent == null)
            return null;
        TaggedElement taggedParent = parent as TaggedElement;
        if (taggedParent != null)
            return taggedParent;
        return FindParentTag(parent);
    }
}

internal sealed partial class DecompressionStream : System.IO.Stream, IResettable
{
    /// <summary>
    /// Passed to every managed inflate call. It keeps its default of 0 unless a member elsewhere in
    /// the partial class sets it.
    /// </summary>
    protected int flushMode;

    protected ZStreamState zstream = new ZStreamState();

    protected System.IO.Stream baseStream;

    /// <summary>
    /// Set once the base stream returns 0 bytes. Nothing in this part resets it.
    /// </summary>
    private bool endOfInput;

    private long position;

    private NativeInflater nativeInflater;

    private DecompressionMode decompressionMode;

    /// <summary>
    /// Doubles as zstream's input array. Its size must match the 4192 bytes requested on each
    /// refill.
    /// </summary>
    protected byte[] inputBuffer = new byte[4192];

    private byte[] singleByteBuffer = new byte[1];

    /// <summary>
    /// Reset turns this off and Flush2 turns it back on. It matters only when a native inflater
    /// exists.
    /// </summary>
    private bool useNativeInflater = true;

    /// <summary>
    /// Passing 1 for c means no native inflater, so every read takes the managed path. Any other
    /// value builds one from c, d, e and f.
    /// </summary>
    public DecompressionStream(System.IO.Stream a, bool b, int c, int d, int e, int f)
    {
        baseStream = a;
        zstream.cjvt(b);
        zstream.cjvf = inputBuffer;
        zstream.cjvg = 0;
        zstream.cjvh = 0;
        if (c != 1)
            nativeInflater = new NativeInflater(this, c, d, e, f);
        else
            nativeInflater = null;
    }

    /// <summary>
    /// Never creates a native inflater, so reads always use the managed zstream loop.
    /// </summary>
    public DecompressionStream(System.IO.Stream a, bool b)
    {
        baseStream = a;
        zstream.cjvt(b);
        zstream.cjvf = inputBuffer;
        zstream.cjvg = 0;
        zstream.cjvh = 0;
    }

    internal void SetDecompressionMode(DecompressionMode a) { decompressionMode = a; }

    public override bool CanRead { get { return true; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return false; } }
    public override long Length { get { return 0L; } }

    public override long Position
    {
        get { return 0L; }
        set { position = value; }
    }

    public override void Write(byte[] a, int b, int c) { }
    public override long Seek(long a, System.IO.SeekOrigin b) { return 0L; }
    public override void SetLength(long a) { }

    /// <summary>
    /// Reads go to the native inflater whenever one exists and Reset has not switched it off.
    /// Otherwise this uses the managed zstream loop, which returns 0 once input is exhausted with
    /// nothing produced, also when input has ended and the inflate step reports -5.
    /// </summary>
    public override int Read(byte[] a, int b, int c)
    {
        if (nativeInflater != null && useNativeInflater)
            return nativeInflater.cubk(a, b, c);
        if (c == 0)
            return 0;
        // zstream writes into a starting at offset b and counts cjvl down from c. That makes c -
        // cjvl the number of bytes produced: for example, c = 100 and cjvl = 40 returns 60.
        zstream.cjvj = a;
        zstream.cjvk = b;
        zstream.cjvl = c;
        int num;
        do
        {
            // Refills only when the previous input has been fully consumed, and resets the input
            // offset to the buffer start.
            if (zstream.cjvh == 0 && !endOfInput)
            {
                zstream.cjvg = 0;
                zstream.cjvh = baseStream.Read(inputBuffer, 0, 4192);
                if (zstream.cjvh == 0)
                {
                    zstream.cjvh = 0;
                    endOfInput = true;
                }
            }
            num = zstream.cjvu(flushMode);
            if (endOfInput && num == -5)
                return c - zstream.cjvl;
            // Any status other than 0 or 1 is an error. In the default mode it throws an
            // IOException whose text includes zstream's message; in any other mode it returns
            // whatever was produced so far.
            if (num != 0 && num != 1)
            {
                if (decompressionMode == default(DecompressionMode))
                    throw new System.IO.IOException(StringTable2.GetString2(-1500185322) + zstream.cjvn);
                return c - zstream.cjvl;
            }
            // At end of input, or on status 1, a call that produced nothing returns 0 instead of
            // looping.
            if (endOfInput || num == 1)
            {
                if (zstream.cjvl == c)
                    return 0;
            }
        }
        while (zstream.cjvl == c && num == 0);
        return c - zstream.cjvl;
    }

    public override void Flush() { baseStream.Flush(); }
    public override void WriteByte(byte a) { }

    /// <summary>
    /// Masking keeps the byte in 0..255, so -1 can only mean end of stream.
    /// </summary>
    public override int ReadByte()
    {
        if (nativeInflater != null && useNativeInflater)
            return nativeInflater.cubl();
        if (Read(singleByteBuffer, 0, 1) == 0)
            return -1;
        return singleByteBuffer[0] & 255;
    }

    public void Reset() { useNativeInflater = false; }
    public void Flush2() { useNativeInflater = true; }
}

internal static class EmbeddedResources
{
    /// <summary>
    /// One host shared by all threads, created inside the synchronized CreateInvoker.
    /// </summary>
    private static RemoteHost remoteHost;

    /// <summary>
    /// Thread-static, so each thread decrypts and caches its own stream on first use.
    /// </summary>
    [ThreadStatic]
    private static System.IO.Stream resourceStream;

    public static string GetResourceKey()
    {
        return StringTable2.GetString2(-1499666412);
    }

    public static System.IO.Stream GetResourceStream()
    {
        if (resourceStream == null)
            resourceStream = StreamDecryptor.acsb(typeof(EmbeddedResources).Assembly.GetManifestResourceStream("6c98815b3c6c4a52aa8777993f0a5a87"), new byte[]
            {
                0x00 /* key placeholder */
            },
            GetResourceKey());
        return resourceStream;
    }

    /// <summary>
    /// Runs hmdz on the decrypted resource stream, with the given invoker as the only argument.
    /// </summary>
    internal static void InvokeRemote(ObjectInvoker a)
    {
        CreateInvoker().hmdz(GetResourceStream(), "dS*G38OuKI", new object[] { a });
    }

    /// <summary>
    /// The first call creates the host and passes the new invoker to InvokeRemote. InvokeRemote
    /// calls CreateInvoker again on the same thread; the lock is re-entrant there, and because the
    /// host now exists the nested call creates no new host and does not call InvokeRemote again.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static ObjectInvoker CreateInvoker()
    {
        bool flag = false;
        if (remoteHost == null)
        {
            remoteHost = new RemoteHost();
            flag = true;
        }
        var invoker = new ObjectInvoker(remoteHost);
        if (flag)
            InvokeRemote(invoker);
        return invoker;
    }
}

internal sealed class DiffOperationProcessor : IDiffSink
{
    private readonly OperationOrderer orderer;

    private readonly DiffValidator validator = new DiffValidator();

    public DiffOperationProcessor(DraneZo.Comparison.EditOperationsOrder a) { orderer = new OperationOrderer(a); }

    /// <summary>
    /// The orderer runs before the validator on the same list. When validator.dlpy() returns true
    /// the whole pass runs again recursively, and the recursion stops only once it returns false.
    /// </summary>
    public void ApplyOperations(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> a)
    {
        orderer.ApplyOperations(a);
        validator.ApplyOperations(a);
        if (validator.dlpy())
            ApplyOperations(a);
    }
}
