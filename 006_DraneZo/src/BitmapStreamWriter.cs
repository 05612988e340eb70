/*
 * Encodes a bitmap to bytes through BitmapPacker and writes them to the stream given at
 * construction. Background colour, format and quality are read from an optional settings
 * dictionary, and any key that is absent keeps its default.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class BitmapStreamWriter
{
    private Stream stream;

    public BitmapStreamWriter(Stream stream)
    {
        this.stream = stream;
    }

    public void Write(Bitmap bitmap, LayeredDictionary options)
    {
        if (bitmap == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580234051));
        }
        // A null options argument is treated as an empty dictionary, so every setting keeps its
        // default.
        if (options == null)
        {
            options = new LayeredDictionary();
        }
        Color background = Color.Empty;
        if (options.ContainsKey(EncoderSettings.BackgroundColorKey))
        {
            background = options.GetColor(EncoderSettings.BackgroundColorKey);
        }
        string format = StringDecoder2.GetString(1580640431);
        if (options.ContainsKey(EncoderSettings.FormatKey))
        {
            format = options.GetString(EncoderSettings.FormatKey);
        }
        // Without a quality key the value passed to the packer is 1.
        int quality = 1;
        if (options.ContainsKey(EncoderSettings.QualityKey))
        {
            quality = options.GetInt(EncoderSettings.QualityKey);
        }
        byte[] data = BitmapPacker.PackPixels(bitmap, background, format, quality);
        // The whole packed buffer is written in one call; the stream is neither flushed nor closed
        // here.
        stream.Write(data, 0, data.Length);
    }
}
