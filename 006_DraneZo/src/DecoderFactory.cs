using System;

/// <summary>
/// A factory for stream decoders, chosen by the stream's filter.
/// </summary>
internal static class DecoderFactory
{
  /// <summary>Creates the decoder for the specified settings.</summary>
  /// <param name="settings">The settings.</param>
  /// <returns>The prepared decoder.</returns>
  /// <exception cref="T:System.NotSupportedException">Occured in case the filter is not supported</exception>
  /// <exception cref="T:System.ArgumentNullException"><paramref name="settings" /> or its permissions are <c>null</c>.</exception>
  internal static ContentProcessor2 CreateDecoder(SecuritySettings settings)
  {
    // The names given in these exceptions do not match the parameters being checked.
    if (settings == null)
      throw new ArgumentNullException("pixelInformation");
    if (settings.Permissions() == null)
      throw new ArgumentNullException("pdfImage");
    // When this entry map is null, the decoder is chosen without a filter name.
    INamedValueMap entries = settings.Permissions().__ndbfec7568912066a204e11eb();
    ContentProcessor2 decoder;
    if (entries != null)
    {
      // A missing filter entry makes GetChild return null, which leaves str null and
      // raises NotSupportedException.
      string str = entries.GetChild(StringDecoder2.GetString(1580232699))?.ToString();
      if (str == "DCTDecode")
        decoder = new EncryptionConfigurator(settings);
      else if (str == StringDecoder2.GetString(1581245205))
        decoder = ColorConverterFactory.Create(settings);
      else if (str == StringDecoder2.GetString(1581119876))
        decoder = new PdfEncryptionHandler(settings);
      else if (settings.CustomHandler() != null && str == settings.CustomHandler().Filter)
        decoder = new CustomSecurityAdapter(settings);
      else
        throw new NotSupportedException(string.Format("Filter {0} was not supported, contact us for help requiring it!", str));
    }
    else if (settings.CustomHandler() != null)
    {
      // With no entry map, a custom handler takes precedence over the default decoder.
      decoder = new CustomSecurityAdapter(settings);
    }
    else
    {
      decoder = ColorConverterFactory.Create(settings);
    }
    // Every decoder path runs this step before the decoder is returned.
    decoder.__n01659ff4595ee959611e22a0();
    return decoder;
  }
}
