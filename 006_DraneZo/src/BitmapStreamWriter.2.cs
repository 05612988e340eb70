/*
 * Turns a bitmap into bytes with BitmapHelper2.ToPixelBytes and writes them to the stream given at
 * construction. Background color, caption and level come from a SettingsStore, and each missing
 * key keeps its default.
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

    public void WriteBitmap(Bitmap bitmap, SettingsStore settings)
    {
        // A null bitmap throws ArgumentException, while a null settings store is replaced by an
        // empty one, so every option below falls back to its default.
        if (bitmap == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-845033784));
        }
        if (settings == null)
        {
            settings = new SettingsStore();
        }
        // Color.Empty is the background when the store has no color key.
        Color background = Color.Empty;
        if (settings.ContainsKey(ColorOptions.ColorKey))
        {
            background = settings.GetColor(ColorOptions.ColorKey);
        }
        string caption = StringTable5.Lookup(-844690054);
        if (settings.ContainsKey(ColorOptions.CaptionKey))
        {
            caption = settings.GetRawString(ColorOptions.CaptionKey);
        }
        // The level is 1 when the store has no level key.
        int level = 1;
        if (settings.ContainsKey(ColorOptions.LevelKey))
        {
            level = settings.__n929fadf3c0e13cf200a75b78(ColorOptions.LevelKey);
        }
        byte[] bytes = BitmapHelper2.ToPixelBytes(bitmap, background, caption, level);
        // The whole array goes out in one Write call, and the stream is neither flushed nor closed
        // here.
        this.stream.Write(bytes, 0, bytes.Length);
    }
}
