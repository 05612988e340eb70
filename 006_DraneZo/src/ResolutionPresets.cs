/*
 * Maps preset names to fixed screen sizes and returns embedded text for a graphics element. The
 * text comes from the element's resolved payload when that decodes to a non-empty string, and from
 * a built-in base64 fallback otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal static class ResolutionPresets
{
  /// <summary>
  /// Returned for any name not in presets, so callers get 0 by 0 rather than an exception.
  /// </summary>
  private static Size defaultSize;
  private static readonly IDictionary<string, Size> presets;
  private static readonly string fallbackText;

  static ResolutionPresets()
  {
    defaultSize = new Size(0, 0);
    fallbackText = StringDecoder2.GetString(1580208509);
    presets = new Dictionary<string, Size>();
    presets[StringDecoder2.GetString(1580208594)] = new Size(640, 480);
    presets[StringDecoder2.GetString(1580208608)] = new Size(800, 600);
    presets[StringDecoder2.GetString(1580208630)] = new Size(1024, 768);
    presets[StringDecoder2.GetString(1580208519)] = new Size(1280, 1024);
    presets[StringDecoder2.GetString(1580208535)] = new Size(1400, 1050);
    presets[StringDecoder2.GetString(1580208551)] = new Size(1600, 1200);
  }

  public static Size GetPresetSize(string name)
  {
    // A null name makes ContainsKey throw ArgumentNullException.
    Size size = presets.ContainsKey(name) ? presets[name] : defaultSize;
    return size;
  }

  internal static string ReadEmbeddedText(GraphicsElement element)
  {
    ScopeEntry entry = element.ResolveTarget();
    if (entry != null)
    {
      DataBlock4 block = ProxyUnwrapper.ExtractPayload(entry);
      if (block != null && block.Bytes != null && block.Bytes.Length != 0)
      {
        byte[] decoded = new byte[block.Bytes.Length];
        // XORing with an int yields an int, and the cast back to byte keeps only its low eight
        // bits.
        for (int index = 0; index < block.Bytes.Length; index++)
          decoded[index] = (byte) (block.Bytes[index] ^ 417);
        string text = Encoding.UTF8.GetString(decoded, 0, decoded.Length);
        if (text.Length > 0)
          return text;
      }
    }
    // Reached when there is no target, no payload bytes, or the decoded text is empty; the
    // fallback is decoded anew on each call.
    return DecodeBase64(fallbackText);
  }

  private static string DecodeBase64(string encoded)
  {
    // Input that is not valid base64 raises FormatException.
    byte[] bytes = Convert.FromBase64String(encoded);
    string text = Encoding.UTF8.GetString(bytes);
    return text;
  }

  internal static string DecodeText(string encoded)
  {
    string text = DecodeBase64(encoded);
    return text;
  }
}
