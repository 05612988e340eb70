/*
 * Offers the closed set of white-balance settings as static values, each wrapping one name string
 * from StringTable. As with other XmpClosedChoice types, a new instance is built on every read,
 * and two instances are equal when their wrapped strings are equal.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes;

public sealed partial class XmpWhiteBalance : XmpClosedChoice<string>
{
  /// <summary>
  /// A fresh instance per read; compare results with Equals rather than by reference.
  /// </summary>
  public static XmpWhiteBalance AsShot
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510149351));
    }
  }

  public static XmpWhiteBalance Auto
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510311088));
    }
  }

  public static XmpWhiteBalance Cloudy
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510348657));
    }
  }

  public static XmpWhiteBalance Custom
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510322263));
    }
  }

  public static XmpWhiteBalance Daylight
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510348593));
    }
  }

  public static XmpWhiteBalance Flash
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510348788));
    }
  }

  public static XmpWhiteBalance Fluorescent
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510348766));
    }
  }

  public static XmpWhiteBalance Shade
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510348605));
    }
  }

  public static XmpWhiteBalance Tungsten
  {
    get
    {
      return new XmpWhiteBalance(StringTable.GetTagName(-510348683));
    }
  }
}
