using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

#nullable disable
internal sealed class EmbeddedResources2
{
  /// <summary>
  /// The cache is static and not synchronized, so concurrent first calls for the same name can race
  /// on Add. Every caller gets the same Stream instance.
  /// </summary>
  private static Dictionary<string, Stream> cachedSchemas = new Dictionary<string, Stream>();

  private static MemoryStream GetXmlStream(string s)
  {
    Encoding utF8 = Encoding.UTF8;
    // The stream holds the UTF-8 bytes of the resolved text itself, not a file or manifest stream.
    return new MemoryStream(utF8.GetBytes(s));
  }

  public static Stream GetStream(string schemaName)
  {
    // Callers share a cached stream, so its position may have been moved by an earlier reader.
    if (EmbeddedResources2.cachedSchemas.ContainsKey(schemaName))
      return EmbeddedResources2.cachedSchemas[schemaName];
    Stream xmlStream = EmbeddedResources2.GetXmlStream(EmbeddedResources2.ResolveResourceName(schemaName));
    EmbeddedResources2.cachedSchemas.Add(schemaName, xmlStream);
    return xmlStream;
  }

  /// <summary>
  /// Any name that is null or not listed throws ArgumentException.
  /// </summary>
  public static string ResolveResourceName(string schemaName)
  {
    if (schemaName != null)
    {
      if (schemaName == StringDecoder2.GetString(1580909174))
        return StringDecoder2.GetString(1580909235);
      if (schemaName == StringDecoder2.GetString(1580909059))
        return StringDecoder2.GetString(1580911858);
      if (schemaName == StringDecoder2.GetString(1580909261))
        return StringDecoder2.GetString(1580912558);
      if (schemaName == StringDecoder2.GetString(1580909301))
        return StringDecoder2.GetString(1580914256);
      if (schemaName == StringDecoder2.GetString(1580909214))
        return StringDecoder2.GetString(1580914325);
      if (schemaName == StringDecoder2.GetString(1580909098))
        return StringDecoder2.GetString(1580869266);
      if (schemaName == StringDecoder2.GetString(1580909839))
        return StringDecoder2.GetString(1580868423);
      if (schemaName == StringDecoder2.GetString(1580909139))
        return StringDecoder2.GetString(1580870967);
      if (schemaName == StringDecoder2.GetString(1580909221))
        return StringDecoder2.GetString(1580871372);
      if (schemaName == StringDecoder2.GetString(1580909265))
        return StringDecoder2.GetString(1580871962);
    }
    throw new ArgumentException(schemaName + StringDecoder2.GetString(1581230329));
  }

  public static IXPathNavigable LoadXmlFromStream(Stream stream)
  {
    XmlDocument schemaXml = new XmlDocument();
    // Seeking to the start comes first because cached streams are shared and may already have been
    // read to the end.
    stream.Seek(0L, SeekOrigin.Begin);
    // The reader is not disposed here, so the shared stream stays open for later callers.
    schemaXml.LoadXml(new StreamReader(stream).ReadToEnd());
    return schemaXml;
  }

  public static IXPathNavigable LoadXmlFromString(string schemaName)
  {
    XmlDocument schemaXml = new XmlDocument();
    // The resolved resource text is parsed directly as XML on every call, without using the stream
    // cache.
    schemaXml.LoadXml(EmbeddedResources2.ResolveResourceName(schemaName));
    return schemaXml;
  }
}
