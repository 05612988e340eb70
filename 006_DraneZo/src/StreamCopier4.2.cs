/*
 * Decodes a stream through a DecodingStream configured from optional decode parameters, and copies
 * the decoded bytes to the output. Encode rewinds the input, reads settings from the first
 * parameter, and returns the decoder behind a 4 KB buffer. Transcode calls Encode and copies the
 * result in 4 KB chunks.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal sealed class StreamCopier4 : ICodec2
{
  private object syncRoot = new object();
  /// <summary>
  /// Static, so changing it changes IsSupported for every instance.
  /// </summary>
  internal static bool enabled = true;
  
  public StreamCopier4()
  {
    
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public FilterKind Codec()
  {
    return FilterKind.NonIndexed;
  }
  
  public void Transcode(Stream input, Stream output, int index, params object[] parameters)
  {
    // An empty input writes nothing, and no decoding stream is created.
    if (input.Length == 0L)
    {
      return;
    }
    var decodeParameters = parameters != null && parameters.Length != 0 ? parameters[0] as INamedNodeCollection : null;
    using (Stream decoded = this.Encode(input, index, parameters))
    {
      try
      {
        var buffer = new byte[4096];
        int read;
        while ((read = decoded.Read(buffer, 0, buffer.Length)) > 0)
        {
          output.Write(buffer, 0, read);
        }
      }
      catch (System.OutOfMemoryException)
      {
        // Out-of-memory during the copy is caught, which leaves partial output. It is rethrown
        // only if the parameter owner's bitmap factory asks for that, and with no parameters it is
        // never rethrown.
        if (decodeParameters != null && BitmapFactory.ForOwner(decodeParameters.GetOwner()).ThrowOnOutOfMemory())
        {
          throw;
        }
      }
    }
  }
  
  public Stream Encode(Stream input, int index, params object[] parameters)
  {
    // The input must be seekable. Decoding always starts at byte 0, whatever the current position.
    input.Seek(0L, System.IO.SeekOrigin.Begin);
    INamedNodeCollection decodeParameters;
    // These defaults apply when a key is absent: predictor 1, one color, one column, 8 bits per
    // component, early change 1.
    int predictor = 1;
    int colors = 1;
    int columns = 1;
    int bitsPerComponent = 8;
    int earlyChange = 1;
    decodeParameters = parameters != null && parameters.Length != 0 ? parameters[0] as INamedNodeCollection : null;
    if (decodeParameters != null)
    {
      // The collection passes through ArrayFactory.Resolve with the index before any key is read,
      // and the result replaces it.
      decodeParameters = ArrayFactory.Resolve(decodeParameters, index);
      
      if (decodeParameters.Contains(StringTable5.Lookup(-844120014)))
      {
        predictor = decodeParameters.Get(StringTable5.Lookup(-844120014)).AsNumber().ToInt();
      }
      
      if (decodeParameters.Contains(StringTable5.Lookup(-844228809)))
      {
        colors = decodeParameters.Get(StringTable5.Lookup(-844228809)).AsNumber().ToInt();
      }
      
      if (decodeParameters.Contains(StringTable5.Lookup(-844119870)))
      {
        columns = decodeParameters.Get(StringTable5.Lookup(-844119870)).AsNumber().ToInt();
      }
      
      if (decodeParameters.Contains(StringTable5.Lookup(-845034253)))
      {
        bitsPerComponent = decodeParameters.Get(StringTable5.Lookup(-845034253)).AsNumber().ToInt();
      }
      
      if (decodeParameters.Contains(StringTable5.Lookup(-844119066)))
      {
        earlyChange = decodeParameters.Get(StringTable5.Lookup(-844119066)).AsNumber().ToInt();
      }
    }
    var decodingStream = new DecodingStream(input, predictor, colors, columns, bitsPerComponent, earlyChange);
    // Initialize runs before the stream is wrapped and handed back.
    decodingStream.Initialize();
    return new BufferedStream(decodingStream, 4096);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public bool IsSupported()
  {
    return enabled;
  }
}
