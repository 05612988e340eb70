/// <summary>
/// Decodes CCITT fax-compressed data. TransformStream reads decode parameters from the stream
/// dictionary passed as the first extra parameter and wraps the source in a DecodingStream.
/// Transform copies that decoded output into a target stream. CreateContext reports the
/// CcittFaxDecode kind, and IsReversible returns the static isReversible flag.
/// </summary>
internal sealed class StreamDecoder2 : IStreamFilter2, ByteCodec2
{
  /// <summary>
  /// Being static, this value is shared by every instance.
  /// </summary>
  internal static bool isReversible = true;
  [System.Runtime.CompilerServices.SpecialName]
  public ObjectKind3 CreateContext()
  {
    return ObjectKind3.CcittFaxDecode;
  }
  public void Transform(System.IO.Stream source, System.IO.Stream target, int kind, params object[] parameters)
  {
    try
    {
      // Both streams are rewound, so decoding starts at the source's beginning and output
      // overwrites the target from offset 0.
      source.Seek(0L, System.IO.SeekOrigin.Begin);
      target.Seek(0L, System.IO.SeekOrigin.Begin);
      using (System.IO.Stream decoded = TransformStream(source, kind, parameters))
      {
        byte[] buffer = new byte[4096];
        int read;
        // Copies in 4096-byte chunks until Read returns 0. The using block disposes the decoded
        // stream afterwards.
        while ((read = decoded.Read(buffer, 0, buffer.Length)) > 0)
        {
          target.Write(buffer, 0, read);
        }
      }
    }
    catch (System.Exception exception)
    {
      if (exception is System.OutOfMemoryException)
      {
        throw;
      }
      throw;
    }
  }
  public System.IO.Stream TransformStream(System.IO.Stream source, int kind, params object[] parameters)
  {
    source.Seek(0L, System.IO.SeekOrigin.Begin);
    // parameters[0] must be the stream dictionary. A null or empty parameters array throws
    // ArgumentNullException, and a first element that is not a dictionary throws
    // ArgumentException.
    if (parameters == null || parameters.Length < 1)
    {
      throw new System.ArgumentNullException(StringDecoder2.GetString(1581141224));
    }
    source.Seek(0L, System.IO.SeekOrigin.Begin);
    INamedValueMap dictionary = parameters[0] as INamedValueMap;
    if (dictionary == null)
    {
      throw new System.ArgumentException(StringDecoder2.GetString(1580707277));
    }
    // These defaults apply to any key the decode parameters omit: k 0, 1728 columns, 0 rows,
    // end-of-block true and the other flags false.
    int k = 0;
    bool endOfLine = false;
    bool encodedByteAlign = false;
    int columns = 1728;
    int rows = 0;
    bool endOfBlock = true;
    bool blackIs1 = false;
    dictionary.GetChild(StringDecoder2.GetString(1580725513)).GetSm().ToInt();
    dictionary.GetChild(StringDecoder2.GetString(1580722793)).GetSm().ToInt();
    // Decode parameters are resolved from the dictionary for the given kind. Each key that is
    // present overrides its default above.
    INamedValueMap decodeParameters = ResultFactory3.ResolveTypeArgument(dictionary, kind);
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1580565954)))
    {
      k = decodeParameters.GetChild(StringDecoder2.GetString(1580565954)).GetSm().ToInt();
    }
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1581234454)))
    {
      endOfLine = decodeParameters.GetChild(StringDecoder2.GetString(1581234454)).GetFwk().GetValue();
    }
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1581234481)))
    {
      encodedByteAlign = decodeParameters.GetChild(StringDecoder2.GetString(1581234481)).GetFwk().GetValue();
    }
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1581235617)))
    {
      columns = decodeParameters.GetChild(StringDecoder2.GetString(1581235617)).GetSm().ToInt();
    }
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1580722920)))
    {
      rows = decodeParameters.GetChild(StringDecoder2.GetString(1580722920)).GetSm().ToInt();
    }
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1581234470)))
    {
      endOfBlock = decodeParameters.GetChild(StringDecoder2.GetString(1581234470)).GetFwk().GetValue();
    }
    if (decodeParameters.ContainsKey(StringDecoder2.GetString(1581235639)))
    {
      blackIs1 = decodeParameters.GetChild(StringDecoder2.GetString(1581235639)).GetFwk().GetValue();
    }
    DecodingStream decodingStream = new DecodingStream(source, k, endOfLine, encodedByteAlign, columns, rows, endOfBlock, blackIs1);
    // Initialize is called before wrapping. The caller owns the returned stream, which is buffered
    // in 4096-byte blocks.
    decodingStream.Initialize();
    return new System.IO.BufferedStream(decodingStream, 4096);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public bool IsReversible()
  {
    return isReversible;
  }
}
