/*
 * Wraps a byte array and turns other values into that wrapper. A nested factory, built with the
 * value 21, coerces raw arrays and range expressions, while FromObject chooses a path by the
 * argument's runtime type. Equality and hashing use ArrayCopier.acro over the contents.
 */
using System;
using System.IO;
sealed internal class OctetStringValue : StringValueBase
{
    private readonly byte[] contents;
    public OctetStringValue(byte[] c)
      : this(c, true)
    {
    }

    /// <summary>
    /// When e is true the array goes through ArrayCopier.acrp first; when false, as from
    /// FromRawBytes, the caller's array is kept, so later writes to it show in this value.
    /// </summary>
    internal OctetStringValue(byte[] c, bool e)
    {
      if (c == null)
        throw new ArgumentNullException(StringTable.xjd(-301957622));
      this.contents = e ? ArrayCopier.acrp(c) : c;
    }

    /// <summary>
    /// Null gives null and an existing instance comes back as is. A non-BinaryObject IStreamBase
    /// yields its opened content when that is an OctetStringValue. A byte array is coerced by the
    /// factory, with IOException rewrapped as ArgumentException. Every other case throws
    /// ArgumentException naming the type.
    /// </summary>
    public static OctetStringValue FromObject(object c)
    {
      if (c == null)
        return (OctetStringValue) null;
      OctetStringValue value = c as OctetStringValue;
      if (value != null)
        return value;
      IStreamBase source = c as IStreamBase;
      if (source != null)
      {
        if (!(c is BinaryObject))
        {
          OctetStringValue opened = source.Open() as OctetStringValue;
          if (opened != null)
            return opened;
        }
      }
      else if (c is byte[] bytes)
      {
        try
        {
          return (OctetStringValue) OctetStringValue.OctetStringFactory.Instance.CoerceValue(bytes);
        }
        catch (IOException ex)
        {
          throw new ArgumentException(StringTable.xjd(-301957625), StringTable.xjd(-301957559), (Exception) ex);
        }
      }
      throw new ArgumentException(StringTable.xjd(-301979573) + (object)StringHelpers.GetTypeName(c), StringTable.xjd(-301957562));
    }

    public static OctetStringValue FromStream(CellRangeExpression c, bool e) => (OctetStringValue) OctetStringValue.OctetStringFactory.Instance.CoerceExpression(c, e);

    /// <summary>
    /// Unlike FromObject, null throws here, and a value of another type returns null instead of
    /// throwing.
    /// </summary>
    public static OctetStringValue TryCastFrom(WritableContent c)
    {
      if (c == null)
        throw new ArgumentNullException(StringTable.xjd(-301957197));
      return c as OctetStringValue;
    }

    public static OctetStringValue FromLenient(CellRangeExpression c, bool e) => (OctetStringValue) OctetStringValue.OctetStringFactory.Instance.RequireExpression(c, e);

    public override string ToString() => TextCodec2.ncl(this.contents);

    public byte[] GetBytes() => ArrayCopier.acrp(this.contents);

    /// <summary>
    /// The index argument is ignored; the record spans the whole contents and uses the same 21 that
    /// the factory passes to its base.
    /// </summary>
    internal override IAppendable ResolveTemplate(int c) => (IAppendable) new ByteBlockRecord(0, 21, this.contents);

    internal override IAppendable ResolveTemplateSpan(int c, int e, int g) => (IAppendable) new ByteBlockRecord(e, g, this.contents);

    internal sealed override ComparableEntry CreateDescriptor() => (ComparableEntry) new ByteArrayValue(0, 21, this.contents);

    internal sealed override ComparableEntry CreateDescriptorRange(int c, int e) => (ComparableEntry) new ByteArrayValue(c, e, this.contents);

    /// <summary>
    /// Only another OctetStringValue can be equal, and then only when acro reports matching
    /// contents.
    /// </summary>
    protected override bool EqualsCore(BinaryObject c)
    {
      OctetStringValue other = c as OctetStringValue;
      return other != null && ArrayCopier.acro(this.contents, other.contents);
    }

    protected override int GetHashCodeCore() => ArrayCopier.acro(this.contents);

    internal static OctetStringValue FromRawBytes(byte[] c) => new OctetStringValue(c, false);

    internal sealed class OctetStringFactory : ValueAdapter
    {
      internal static readonly ValueAdapter Instance = (ValueAdapter) new OctetStringValue.OctetStringFactory();

      private OctetStringFactory()
        : base(typeof (OctetStringValue), 21)
      {
      }
    }
}
