/*
 * Keeps two keyed registries, embedded fonts and JPEG image objects, each in a SortedList. Every
 * new entry gets a generated name made of a string-table prefix and the list's current count.
 * Registration stores an object under a key built from a name plus style or size, and lookups
 * rebuild the same key. WriteFontResources emits one font-name entry for each registered font.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontRegistry2
{
	/// <summary>
	/// SortedList enumerates its entries in key order, so fonts are written sorted by key, not in
	/// the order they were registered.
	/// </summary>
	internal void WriteFontResources(BinaryPropertyWriter writer)
	{
		foreach (object obj in this.fonts)
		{
			FontEmbedder embedder = (FontEmbedder)((DictionaryEntry)obj).Value;
			DeferredItems items = new DeferredItems(CommandKind.HorBrush, new List<CommandArgument>());
			items.AddEntry(ArgumentKind.FontName, embedder.GetFontBytes());
			items.ApplyTo(writer);
		}
	}

	/// <summary>
	/// Looks in the image list, not the font list; a key that was never added yields null from the
	/// non-generic SortedList indexer.
	/// </summary>
	internal OleStreamWriter FindFont(string name, float width, float height)
	{
		return (OleStreamWriter)this.images[this.MakeImageKey(name, width, height)];
	}

	internal FontEmbedder FindDescriptor(FontMetrics metrics)
	{
		string key = this.MakeFontKey(metrics.GetFontName(), metrics.GetStyleFlags());
		return (FontEmbedder)this.fonts[key];
	}

	internal OleStreamWriter AddJpegImage(byte[] data, string name, int pixelWidth, int pixelHeight, float width, float height)
	{
		// The number comes from Count before this image is stored; adding again under an existing
		// key replaces that entry and leaves Count unchanged.
		OleStreamWriter image = new OleStreamWriter(StringTable.xjd(-301261523) + NumberFormatter.aped(this.images.Count));
		DeferredItems items = new DeferredItems(CommandKind.ImageBrush, new List<CommandArgument>());
		items.AddItem(new CommandArgument(ArgumentKind.ColorSpace, hna.RGB));
		items.ApplyTo(image);
		new ero(data, pixelWidth, pixelHeight, width, height, jbd.JPEGCompression).ator(image);
		string key = this.MakeImageKey(name, width, height);
		this.images[key] = image;
		return image;
	}

	internal FontEmbedder RegisterDescriptor(FontMetrics metrics)
	{
		FontEmbedder embedder = new FontEmbedder(StringTable.xjd(-301452475) + NumberFormatter.aped(this.fonts.Count), metrics);
		string key = this.MakeFontKey(metrics.GetFontName(), metrics.GetStyleFlags());
		this.fonts[key] = embedder;
		return embedder;
	}

	/// <summary>
	/// width and height are cast to int first, so sizes that differ only in their fractions give
	/// the same key.
	/// </summary>
	private string MakeImageKey(string name, float width, float height)
	{
		// The numbers are joined with separators, so different name and size pairs produce
		// different keys.
		return name + "|" + NumberFormatter.aped((int)width) + "|" + NumberFormatter.aped((int)height);
	}

	private string MakeFontKey(string name, FontStyle style)
	{
		return name + NumberFormatter.aped((int)style);
	}

	private SortedList images = new SortedList();

	private SortedList fonts = new SortedList();
}
