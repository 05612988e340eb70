/*
 * Offers the closed set of time formats as static values, each wrapping one name string from
 * StringTable. Every getter builds a new instance, so code must compare formats with Equals, which
 * XmpClosedChoice bases on the wrapped string alone rather than on object identity.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes;

public sealed partial class XmpTimeFormat : XmpClosedChoice<string>
{
  /// <summary>
  /// Each read returns a fresh object, so caching or reusing an instance is never needed for
  /// equality checks.
  /// </summary>
  public static XmpTimeFormat Timecode24
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149172));
    }
  }

  public static XmpTimeFormat Timecode25
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149213));
    }
  }

  public static XmpTimeFormat DropTimecode2997
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149198));
    }
  }

  public static XmpTimeFormat NonDropTimecode2997
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149237));
    }
  }

  public static XmpTimeFormat Timecode30
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149279));
    }
  }

  public static XmpTimeFormat Timecode50
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149264));
    }
  }

  public static XmpTimeFormat DropTimecode5994
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149305));
    }
  }

  public static XmpTimeFormat NonDropTimecode5994
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149288));
    }
  }

  public static XmpTimeFormat Timecode60
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149322));
    }
  }

  public static XmpTimeFormat Timecode23976
  {
    get
    {
      return new XmpTimeFormat(StringTable.GetTagName(-510149371));
    }
  }
}
