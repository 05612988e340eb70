/*
 * Holds several independent internal helpers that plug into library base classes through overrides
 * and share StringTable5 lookups for their string constants. One stream wrapper encodes each
 * written chunk, and a brush texture normalizes image bytes and serializes its tiling data. Two
 * parsers turn position text and length units into numbers, and an offset table reads entries at a
 * fixed stride. A value queue stores one item inline until a second arrives, and a gateway
 * forwards every operation to a script engine.
 */
using System;
using System.Drawing;
using DraneZo;
/// <summary>
/// A stream wrapper that never passes raw bytes through: each Write call is encoded on its own with
/// the options, scale and quality fixed at construction.
/// </summary>
internal sealed class ScaledStreamWriter : qet
{
    private readonly tmo options;
    private readonly float scale;
    private readonly int quality;
    internal ScaledStreamWriter(System.IO.Stream stream, tmo options, float scale, int quality)
      : base(stream)
    {
      this.options = options;
      this.scale = scale;
      this.quality = quality;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      byte[] data = buffer;
      // The encoder takes a whole array, so a partial slice is copied into a new array of exactly
      // count bytes; a full buffer is passed without copying.
      if (offset != 0 || count != buffer.Length)
      {
        data = new byte[count];
        System.Buffer.BlockCopy(buffer, offset, data, 0, count);
      }
      // A new encoder is created and configured for every Write, so no encoder state carries over
      // between chunks.
      abfs encoder = new abfs();
      encoder.gzhb((ued) 1);
      encoder.gzgx(false);
      encoder.gzgz(false);
      // efcz is a member inherited from the base class and is passed as the last argument to gzfn.
      encoder.gzfn(data, this.options, this.scale, this.quality, this.efcz);
    }
}

/// <summary>
/// Brush image data plus the sizes needed to tile it, built either from an image asset or from a
/// hatch brush.
/// </summary>
internal sealed class BrushTexture : aamg
{
    private byte[] imageData;
    private int width;
    private int height;
    private bool smooth;
    private TransformMatrix2 transform;
    private int tileWidth;
    private int tileHeight;

    internal BrushTexture(Context5 context, ImageAsset image)
      : base(context)
    {
      using (RasterCanvas canvas = new RasterCanvas(image, true))
      {
        // Kind 4 images keep their original bytes; any other kind is re-encoded to kind 5 through
        // a memory stream before processing.
        if (canvas.fvpj() == (ImageKind) 4)
          this.imageData = image.elsl();
        else
        {
          System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
          canvas.fvps((System.IO.Stream) memoryStream, (ImageKind) 5);
          this.imageData = StreamCopier.bepz(memoryStream);
        }
        // ProcessImage may re-encode the bytes again, so it runs after the format step and before
        // the size fields are read from the canvas.
        this.imageData = this.ProcessImage(this.imageData);
        this.width = canvas.fvpf();
        this.height = canvas.fvpg();
        this.smooth = true;
        this.transform = image.asnr();
        // With Clamp wrapping, each tile dimension is twice the larger of the context value and
        // the image size; for example, a width of 100 against 300 gives (int)(300 * 2.0) = 600.
        // Other wrap modes tile at the image's own size.
        if (image.asnt() == System.Drawing.Drawing2D.WrapMode.Clamp)
        {
          this.tileWidth = (int) ((double) System.Math.Max(context.glng().exsd().bxuk(), (float) this.width) * 2.0);
          this.tileHeight = (int) ((double) System.Math.Max(context.glng().exsd().bxul(), (float) this.height) * 2.0);
        }
        else
        {
          this.tileWidth = this.width;
          this.tileHeight = this.height;
        }
      }
    }

    /// <summary>
    /// Hatch patterns come from PatternCache and are always treated as 8 by 8 tiles; smooth stays
    /// false and transform keeps its default.
    /// </summary>
    internal BrushTexture(Context5 context, HatchBrush3 brush)
      : base(context)
    {
      this.imageData = this.ProcessImage(PatternCache.GetPattern(brush));
      int size = 8;
      this.height = this.tileHeight = size;
      this.width = size;
      this.tileWidth = size;
    }

    /// <summary>
    /// The copy constructor shares the same imageData array reference rather than cloning the
    /// bytes.
    /// </summary>
    private BrushTexture(BrushTexture other)
      : base(other.fvap())
    {
      this.imageData = other.imageData;
      this.width = other.width;
      this.height = other.height;
      this.smooth = other.smooth;
      this.transform = other.transform;
      this.tileWidth = other.tileWidth;
      this.tileHeight = other.tileHeight;
    }

    /// <summary>
    /// Returns this instance when gugl() equals the value read through the context chain; otherwise
    /// it returns a copy made by the private constructor.
    /// </summary>
    internal BrushTexture Duplicate()
    {
      TransformMatrix2 current = this.gugl();
      if (current == this.fvam.glne().aogn().bxsb())
        return this;
      return new BrushTexture(this);
    }

    /// <summary>
    /// Writes the base record, then two fixed integer entries (1 and 3), the image bounds, the tile
    /// sizes, and a nested block filled by gugg.bozm between ekvd and ekve. gugk is called last.
    /// </summary>
    internal override void __nd8dcb6e2fef8d83e92e32add(BinaryRecordWriter writer)
    {
      base.__nd8dcb6e2fef8d83e92e32add(writer);
      writer.ekvf(StringTable5.Lookup(-845088199), 1);
      writer.ekvf(StringTable5.Lookup(-845088056), 3);
      // The bounds always start at the origin and span the image width and height, not the tile
      // size.
      writer.ekvf(StringTable5.Lookup(-845087246), (object) new System.Drawing.RectangleF(0.0f, 0.0f, (float) this.width, (float) this.height));
      writer.ekvf(StringTable5.Lookup(-845088026), this.tileWidth);
      writer.ekvf(StringTable5.Lookup(-845088023), this.tileHeight);
      writer.ekuz(StringTable5.Lookup(-845087352));
      writer.ekvd();
      gugg.bozm(writer);
      writer.ekve();
      this.gugk(writer);
    }

    public override void __n0d7556d7fe68a8f641a0dc24(BinaryRecordWriter writer)
    {
      // The image bytes and bounds are handed to gugh.cnqz before the base writer runs.
      gugh.cnqz(this.imageData, (CompileContext) null, new System.Drawing.RectangleF(0.0f, 0.0f, (float) this.width, (float) this.height), (DecodeRangeInfo) null, this.smooth, (ImageElement5) null);
      base.__n0d7556d7fe68a8f641a0dc24(writer);
    }

        [System.Runtime.CompilerServices.SpecialName]
    protected override int __ne2eef1321ccf6c5eee051000()
    {
      return 1;
    }

        [System.Runtime.CompilerServices.SpecialName]
    protected override TransformMatrix2 __n4d958770d862bb5f8621947c()
    {
      return this.transform;
    }

    /// <summary>
    /// Re-encodes the bytes through a canvas only when ayon() is true or ayol() is null; otherwise
    /// the input array is returned unchanged.
    /// </summary>
    private byte[] ProcessImage(byte[] data)
    {
      if (this.fvap().glmw().ayon() || this.fvap().glmw().ayol() == (ColorValue6) null)
      {
        using (RasterCanvas canvas = new RasterCanvas(data))
        {
          canvas.fvqy(this.fvap().glmw().ayol());
          using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
          {
            // Kind 4 stays kind 4, and every other kind is written as kind 5, matching the choice
            // made in the image constructor.
            if (canvas.fvpj() == (ImageKind) 4)
              canvas.fvps((System.IO.Stream) memoryStream, (ImageKind) 4);
            else
              canvas.fvps((System.IO.Stream) memoryStream, (ImageKind) 5);
            byte[] array = memoryStream.ToArray();
            data = array;
          }
        }
      }
      return data;
    }
}
/// <summary>
/// A source record with a required name and a context. Both are set only in the constructor, while
/// the sealed flag stays changeable.
/// </summary>
internal sealed class NamedSource : ProviderBase4
{
    private bool isSealed;
    private string sourceName;
    private ScalarStyle context;
    public NamedSource(string name, ScalarStyle context, Triplet start, Triplet end):base(start,end)
    {
        // A null name throws ArgumentNullException before the context is stored.
        if (name!=null)
        {SetSourceName(name);}
        else{
            throw new System.ArgumentNullException(StringTable5.Lookup(-843748195));
        }
        SetContext(context);
    }

    /// <summary>
    /// False until SetSealed is called, because bool fields default to false.
    /// </summary>
    internal bool GetSealed()
    {
      return this.isSealed;
    }

    internal void SetSealed(bool value)
    {
      this.isSealed = value;
    }

    internal string GetSourceName()
    {
      return this.sourceName;
    }

    private void SetSourceName(string value)
    {
      this.sourceName = value;
    }

    internal ScalarStyle GetContext()
    {
      return this.context;
    }

    private void SetContext(ScalarStyle value)
    {
      this.context = value;
    }

}
/// <summary>
/// Turns position text of one or two space-separated parts into integer positionX and positionY
/// values.
/// </summary>
internal sealed class ImageSizeConverter : ResourceBase
{
    public int positionX;
    public int positionY;
        public ImageSizeConverter(string value, ActionBase3 action)
    {
      this.ancq = value;
      this.anco = action;
      this.anct = false;
    }

    /// <summary>
    /// Resolves the parts against the size found at a.bnfe.cqmt; the method returns early when that
    /// is null. When either dimension is not positive, the position fields are left unchanged.
    /// </summary>
    public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 a)
    {
      // Both coordinates start from the same looked-up default and are overwritten by the checks
      // below in order, so a later match wins.
      string[] parts = StreamCopier.bepo(this.ancq, new char[1] { ' ' });
      string horizontal = StringTable5.Lookup(-844755877);
      string vertical = StringTable5.Lookup(-844755877);
      if (a.bnfe.cqmt == null)
        return;
      if (a.bnfe.cqmt.gxtw > 0 && a.bnfe.cqmt.gxtv > 0)
      {
        if (parts.Length == 2)
        {
          // A part that matches the looked-up marker is stripped of it and scaled by integer math;
          // for example, 50 with width 200 gives 50 * 200 / 100 = 100.
          if (StreamCopier.bequ(parts[0].Trim(), StringTable5.Lookup(-844751658), true))
            horizontal = System.Convert.ToString(System.Convert.ToInt32(parts[0].Trim().Replace(StringTable5.Lookup(-844751658), string.Empty)) * a.bnfe.cqmt.gxtw / 100);
          if (StreamCopier.bequ(parts[1].Trim(), StringTable5.Lookup(-844751658), true))
            vertical = System.Convert.ToString(System.Convert.ToInt32(parts[1].Trim().Replace(StringTable5.Lookup(-844751658), string.Empty)) * a.bnfe.cqmt.gxtv / 100);
          // Keyword parts then map to the default, half the dimension, or the full dimension,
          // replacing any marker result.
          string first = parts[0].Trim();
          if (first == StringTable5.Lookup(-844736838))
            horizontal = StringTable5.Lookup(-844755877);
          else if (first == StringTable5.Lookup(-844727839))
            horizontal = System.Convert.ToString(a.bnfe.cqmt.gxtw / 2);
          else if (first == StringTable5.Lookup(-844726658))
            horizontal = System.Convert.ToString(a.bnfe.cqmt.gxtw);
          string second = parts[1].Trim();
          if (second == StringTable5.Lookup(-844748791))
            vertical = StringTable5.Lookup(-844755877);
          else if (second == StringTable5.Lookup(-844727839))
            vertical = System.Convert.ToString(a.bnfe.cqmt.gxtv / 2);
          else if (second == StringTable5.Lookup(-844726677))
            vertical = System.Convert.ToString(a.bnfe.cqmt.gxtv);
        }
        // A single part sets only the horizontal value; the vertical value is always half the
        // height.
        if (parts.Length == 1)
        {
          if (System.Text.RegularExpressions.Regex.Match(parts[0].Trim(), StringTable5.Lookup(-844703272)).Success)
            horizontal = System.Convert.ToString(Formatter.cung(StringTable5.Lookup(-844703457), parts[0].Trim()));
          if (StreamCopier.bequ(parts[0].Trim(), StringTable5.Lookup(-844751658), true))
            horizontal = System.Convert.ToString(System.Convert.ToInt32(parts[0].Trim().Replace(StringTable5.Lookup(-844751658), string.Empty)) * a.bnfe.cqmt.gxtw / 100);
          string single = parts[0].Trim();
          if (single == StringTable5.Lookup(-844736838))
            horizontal = StringTable5.Lookup(-844755877);
          else if (single == StringTable5.Lookup(-844727839))
            horizontal = System.Convert.ToString(a.bnfe.cqmt.gxtw / 2);
          else if (single == StringTable5.Lookup(-844726658))
            horizontal = System.Convert.ToString(a.bnfe.cqmt.gxtw);
          vertical = System.Convert.ToString(a.bnfe.cqmt.gxtv / 2);
        }
        // Convert.ToInt32 throws FormatException if the chosen text is not an integer.
        this.positionX = System.Convert.ToInt32(horizontal);
        this.positionY = System.Convert.ToInt32(vertical);
      }
    }

    /// <summary>
    /// This overload takes no size, so only parts that match the regex are converted through
    /// Formatter.cung; every other part keeps the default.
    /// </summary>
    public override void __n4ca8cf9009f605ed4059d796()
    {
      string[] parts = StreamCopier.bepo(this.ancq, new char[1] { ' ' });
      System.Text.RegularExpressions.Match match;
      string horizontal = StringTable5.Lookup(-844755877);
      string vertical = StringTable5.Lookup(-844755877);
      if (parts.Length == 2)
      {
        match = System.Text.RegularExpressions.Regex.Match(parts[0].Trim(), StringTable5.Lookup(-844703272));
        if (match.Success)
          horizontal = System.Convert.ToString(Formatter.cung(StringTable5.Lookup(-844703457), parts[0].Trim()));
        match = System.Text.RegularExpressions.Regex.Match(parts[1].Trim(), StringTable5.Lookup(-844703272));
        if (match.Success)
          vertical = System.Convert.ToString(Formatter.cung(StringTable5.Lookup(-844703457), parts[1].Trim()));
      }
      if (parts.Length == 1)
      {
        match = System.Text.RegularExpressions.Regex.Match(parts[0].Trim(), StringTable5.Lookup(-844703272));
        if (match.Success)
          horizontal = System.Convert.ToString(Formatter.cung(StringTable5.Lookup(-844703457), parts[0].Trim()));
      }
      this.positionX = System.Convert.ToInt32(horizontal);
      this.positionY = System.Convert.ToInt32(vertical);
    }

    /// <summary>
    /// Returns false for every input.
    /// </summary>
    public static bool CanParse(string value)
    {
      return false;
    }
}
/// <summary>
/// A table of long offsets and entries read from a binary stream, with the base configured by
/// bujn(4L) after construction.
/// </summary>
internal sealed class OffsetTable : gtb
{
    internal OffsetTable(long size)
      : base(size)
    {
      this.bujn(4L);
    }

    /// <summary>
    /// Returns the base class's list object itself, so any change a caller makes is visible in the
    /// table.
    /// </summary>
    internal System.Collections.Generic.List<long> GetOffsets()
    {
      return this.buji;
    }

    internal System.Collections.Generic.List<RecordBase> GetEntries()
    {
      return this.bujk;
    }

        protected override object __nf8a5b4571171f5e9a95f1c8c(System.IO.BinaryReader reader)
    {
      return (object) BinaryHelper.dyue(reader);
    }

        /// <summary>
        /// The stream position is saved before an entry is read and then set to that start plus
        /// bujm(). Each entry therefore occupies a fixed stride no matter how many bytes it
        /// consumed.
        /// </summary>
        protected override object __n029cb9daa908fa1568b312ae(System.IO.BinaryReader reader)
    {
      mem entry = new mem();
      long position = reader.BaseStream.Position;
      entry.__ncc97784028a2a2ffc65b1930(reader);
      reader.BaseStream.Position = position + (long) this.bujm();
      return (object) entry;
    }

        /// <summary>
        /// The value is cast to long, so anything other than a boxed long throws
        /// InvalidCastException.
        /// </summary>
        protected override void __n783dfd9dabb9635045151f77(System.IO.BinaryWriter writer, object value)
    {
      BinaryHelper.dyuh(writer, (long) value);
    }

        protected override void __n95a3a2ff838b895a46fb1989(System.IO.BinaryWriter writer, object value)
    {
      ((mem) value).__ne615c8d6406eccdde53b4a9c(writer);
    }
}
internal sealed class TaggedValue2 : IndexedItem
{
    public ILayoutSettings GetPayload()
    {
      return this.byii;
    }

    /// <summary>
    /// The text is the looked-up prefix, then the payload's family name when a payload exists, then
    /// the index suffix, then the closing lookup. The suffix is dropped when the index is 0.
    /// </summary>
    public override string ToString()
    {
      string suffix = string.Concat((object) StringTable5.Lookup(-844751597), (object) this.GetIndex());
      if (this.GetIndex() == 0)
        suffix = string.Empty;
      if (this.byii == null)
        return StringTable5.Lookup(-844751583) + suffix + StringTable5.Lookup(-844758521);
      return StringTable5.Lookup(-844751583) + this.byii.GetFamilyName() + suffix + StringTable5.Lookup(-844758521);
    }
}
/// <summary>
/// A queue that keeps one value in item and switches to a list only when a second value is added;
/// position counts values read.
/// </summary>
internal abstract class ValueQueue<T>
{
    protected int position;
    protected T item;
    protected System.Collections.Generic.IList<T> valueList;
    protected bool isFinished;
    protected string contextName;
    protected ITreeNodeOps source;

    public ValueQueue(ITreeNodeOps source, string contextName)
    {
      this.contextName = contextName;
      this.source = source;
    }

    public ValueQueue(ITreeNodeOps source, string contextName, T value)
      : this(source, contextName)
    {
      this.Add(value);
    }

    /// <summary>
    /// The supplied list is stored by reference, so a later Add appends to the caller's list.
    /// </summary>
    public ValueQueue(ITreeNodeOps source, string contextName, System.Collections.Generic.IList<T> values)
      : this(source, contextName)
    {
      this.item = default (T);
      this.valueList = values;
    }

    public void Add(T value)
    {
      // Null values are ignored, so item being null means no inline value is present.
      if ((object) value == null)
        return;
      // Once a list exists, all values go to it. A second inline value moves the first into a new
      // list, which keeps item and valueList from both holding data.
      if (this.valueList != null)
        this.valueList.Add(value);
      else if ((object) this.item == null)
      {
        this.item = value;
      }
      else
      {
        this.valueList = (System.Collections.Generic.IList<T>) new System.Collections.Generic.List<T>(5);
        this.valueList.Add(this.item);
        this.item = default (T);
        this.valueList.Add(value);
      }
    }

    /// <summary>
    /// Rewinds to the start and sets isFinished to true.
    /// </summary>
    public virtual void Reset()
    {
      this.position = 0;
      this.isFinished = true;
    }

    /// <summary>
    /// An inline item yields exactly one read, while a list yields one read per element.
    /// </summary>
    public bool HasNext()
    {
      if ((object) this.item != null && this.position < 1)
        return true;
      if (this.valueList != null)
        return this.position < this.valueList.Count;
      return false;
    }

    public virtual Checkpoint NextItem()
    {
      return this.ReadItem();
    }

    protected Checkpoint ReadItem()
    {
      int count = this.GetCount();
      // Reading from an empty queue throws kko with the context name.
      if (count == 0)
        throw new kko(this.contextName);
      // After the end, a queue whose count is one returns ConvertItem of the item field again
      // instead of throwing, while larger queues throw vkw.
      if (this.position >= count)
      {
        if (count == 1)
          return this.ConvertItem(this.item);
        throw new vkw(this.contextName);
      }
      // The inline item is returned on the first read and position becomes 1; list reads return
      // the element at position and then advance it.
      if ((object) this.item != null)
      {
        ++this.position;
        return this.ConvertItem(this.item);
      }
      int index = this.position;
      this.position = index + 1;
      return this.ConvertItem(this.valueList[index]);
    }

    /// <summary>
    /// The default conversion is a cast through object, which throws InvalidCastException when T is
    /// not compatible with Checkpoint.
    /// </summary>
    protected virtual Checkpoint ConvertItem(T value)
    {
      return (Checkpoint) (object) value;
    }

    /// <summary>
    /// The inline item counts as 1; otherwise the count comes from the list, or is 0.
    /// </summary>
    public int GetCount()
    {
      if ((object) this.item != null)
        return 1;
      if (this.valueList != null)
        return this.valueList.Count;
      return 0;
    }

    public string GetContextName()
    {
      return this.contextName;
    }
}
/// <summary>
/// A mutable holder for a trace identifier and a status string, with no validation.
/// </summary>
internal sealed class RequestTrace
{
    private string requestTraceId;
    private string status;

    public string RequestTraceId
    {
      get
      {
        return this.requestTraceId;
      }
      set
      {
        this.requestTraceId = value;
      }
    }

    public string Status
    {
      get
      {
        return this.status;
      }
      set
      {
        this.status = value;
      }
    }
}
/// <summary>
/// Recognizes three looked-up unit tokens and advances the pen by a multiple of the font's value
/// for that token.
/// </summary>
internal sealed class LengthUnitParser : BaseRenderer
{
        [System.Runtime.CompilerServices.SpecialName]
    public override bool __nda585bc4e5c5b2f1ecb2b2fa()
    {
      return false;
    }

    /// <summary>
    /// True when text equals any of the three looked-up tokens.
    /// </summary>
    public override bool __n040ee2aa56130e86defe6741(string text)
    {
      if (!StringTable5.Lookup(-843784481).Equals(text) && !StringTable5.Lookup(-843784477).Equals(text))
        return StringTable5.Lookup(-843784458).Equals(text);
      return true;
    }

    /// <summary>
    /// TextScanner.blbq extracts the unit from the text that starts at index. The first token adds
    /// the font value, the second adds twice that value, and any other unit adds half; with a value
    /// of 12, that is 12, 24 or 6.
    /// </summary>
    public override System.Collections.Generic.List<CommandResult> __ne5bd4a4a77356f423b7c14c8(string text, FontSpec2 font, FormulaParser.PenPosition pen, int index)
    {
      string data = text.Substring(index);
      string unit = TextScanner.blbq(data);
      if (StringTable5.Lookup(-843784481).Equals(unit))
        pen.ardi += font.__n9f38effce59a74136c93efcb();
      else if (StringTable5.Lookup(-843784477).Equals(unit))
        pen.ardi += 2f * font.__n9f38effce59a74136c93efcb();
      else
        pen.ardi += font.__n9f38effce59a74136c93efcb() / 2f;
      // einj is set to the last character the unit covers; for example, index 5 with a unit of
      // length 4 gives 8.
      int end = index + (unit.Length - 1);
      this.einj = end;
      System.Collections.Generic.List<CommandResult> list = new System.Collections.Generic.List<CommandResult>();
      // The result is always one SymbolNode with a null argument.
      list.Add((CommandResult) new SymbolNode((CommandResult) null));
      return list;
    }
}
/// <summary>
/// Every operation forwards to the ScriptHost3 engine with an identifier string and arguments. acfq
/// is used for calls with no result, and acmn for calls whose result is cast to the return type.
/// </summary>
internal sealed class SessionGateway
{
    internal static SessionGateway instance;
    private fqz state;
    private string name;
    private string code;
    private string token;
    private bool enabled;
    private int count;
    private int limit;

    public SessionGateway()
    {
      SessionGateway.ReadState(ref this.state, ref this.token, ref this.count, ref this.limit);
      this.Attach();
    }

    /// <summary>
    /// Runs once before the first use of the type, issuing one engine call with no arguments.
    /// </summary>
    static SessionGateway()
    {
      ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "[)^)$`Pfeo", (object[]) null);
    }

    /// <summary>
    /// Returns the shared static field, which is null until something assigns it.
    /// </summary>
    public static SessionGateway GetInstance()
    {
      return SessionGateway.instance;
    }

    private static void Register(SessionGateway gateway)
    {
      ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "NQ8rR`Pff'", new object[1]
      {
        (object) gateway
      });
    }

    internal bool CheckPair(string first, string second)
    {
      return (bool) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "#KOa!`Pff(", new object[3]
      {
        (object) this,
        (object) first,
        (object) second
      });
    }

    internal void Initialize()
    {
      ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "DTBZ3`Pfec", new object[1]
      {
        (object) this
      });
    }

    internal static abgw LoadBackend()
    {
      return (abgw) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "!6<!o`Pff0", (object[]) null);
    }

    internal flf LoadSettings()
    {
      return (flf) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), ".EB?C`Pff-", new object[1]
      {
        (object) this
      });
    }

    internal static abgw LoadDefaultBackend()
    {
      return (abgw) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "Ku_*J`Pff-", (object[]) null);
    }

    internal static void ResetState()
    {
      ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), ",fdg>`Pfeo", (object[]) null);
    }

    internal decimal GetWeight()
    {
      return (decimal) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "d)X&@`Pff+", new object[1]
      {
        (object) this
      });
    }

    internal decimal GetTotal()
    {
      return (decimal) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "Ku_*J`Pff,", new object[1]
      {
        (object) this
      });
    }

    internal void Flush()
    {
      ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "(!\"5/`Pfek", new object[1]
      {
        (object) this
      });
    }

    private static bool IsSupported(tpb kind)
    {
      return (bool) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "]>qh+`Pff)", new object[1]
      {
        (object) kind
      });
    }

    internal string GetLabel()
    {
      return (string) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "#KOa!`Pff)", new object[1]
      {
        (object) this
      });
    }

    internal pfg GetOptions()
    {
      return (pfg) ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "H,mh>`Pff*", new object[1]
      {
        (object) this
      });
    }

    /// <summary>
    /// The ref arguments are boxed into an array that the engine call can rewrite.
    /// </summary>
    private static void ReadState(ref fqz state, ref string token, ref int count, ref int limit)
    {
      object[] objArray = new object[4]{ (object) state, (object) token, (object) count, (object) limit };
      // The finally block copies the array back even when the engine call throws, so the ref
      // arguments always reflect the array's contents. A value whose type does not match its cast
      // throws there.
      try
      {
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "I`K@C`Pfg,", objArray);
      }
      finally
      {
        state = (fqz) objArray[0];
        token = (string) objArray[1];
        count = (int) objArray[2];
        limit = (int) objArray[3];
      }
    }

    /// <summary>
    /// Called by the instance constructor after ReadState, so the engine receives the instance with
    /// its state fields already filled.
    /// </summary>
    private void Attach()
    {
      ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "Z,ac!`Pfee", new object[1]
      {
        (object) this
      });
    }
}
