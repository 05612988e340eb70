/*
 * Collects the resources that a PDF content stream refers to and writes them out. Fonts, patterns,
 * graphics states and image XObjects are each kept in their own sorted list, keyed by a name or
 * hash so that repeated requests can reuse an entry. WriteResources emits the dictionary that
 * names the entries of each non-empty kind, and WriteAllResources then has each registered object
 * write itself; both go in the order Font, Pattern, ExtGState, XObject. A static table maps each
 * ResourceKind to a pair of names, used as dictionary keys and exposed to callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

sealed class PdfResourceManager
{
	private readonly BlockContext context;
	/// <summary>
	/// Keyed by MakeFontKey strings. Patterns and extGStates are keyed by each object's cached
	/// name, and xObjects by an image hash.
	/// </summary>
	private readonly SortedList fonts = new EntryMap();
	private readonly SortedList patterns = new EntryMap();
	private readonly SortedList extGStates = new EntryMap();
	private readonly SortedList xObjects = new SortedList();
	private readonly aed patternCache = new aed();
	/// <summary>
	/// Filled once by the static constructor and shared by all instances.
	/// </summary>
	static readonly Hashtable resourceNames;

	internal PdfResourceManager(BlockContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// Registers a name pair for each of the four resource kinds, which GetResourceName and
	/// GetResourcePrefix read; any other kind has no entry here and is rejected by GetResourceList.
	/// </summary>
	static PdfResourceManager()
	{
		resourceNames = new Hashtable();
		resourceNames.Add(ResourceKind.Font, new NamePair(new String(new char[] {
			(char)102,
			(char)111,
			(char)110,
			(char)116
		}), new String(new char[] {
			(char)70,
			(char)111,
			(char)110,
			(char)116
		})));
		resourceNames.Add(ResourceKind.Pattern, new NamePair(new String(new char[] {
			(char)80,
			(char)97,
			(char)116,
			(char)116,
			(char)101,
			(char)114,
			(char)110
		}), new String(new char[] {
			(char)80,
			(char)97,
			(char)116,
			(char)116,
			(char)101,
			(char)114,
			(char)110
		})));
		resourceNames.Add(ResourceKind.ExtGState, new NamePair(new String(new char[] {
			(char)69,
			(char)120,
			(char)116,
			(char)71,
			(char)83,
			(char)116,
			(char)97,
			(char)116,
			(char)101
		}), new String(new char[] {
			(char)103,
			(char)115
		})));
		resourceNames.Add(ResourceKind.XObject, new NamePair(new String(new char[] {
			(char)88,
			(char)79,
			(char)98,
			(char)106,
			(char)101,
			(char)99,
			(char)116
		}), new String(new char[] {
			(char)120,
			(char)111,
			(char)98,
			(char)106
		})));
	}

	internal int CountResources(ResourceKind kind)
	{
		return GetResourceList(kind).Count;
	}

	internal FontBase FindFont(string key)
	{
		// The non-generic SortedList indexer gives null for a missing key, so an unknown font
		// returns null.
		return (FontBase)fonts[key];
	}

	internal FontDescriptorWriter GetFont(TextMeasurer measurer)
	{
		BlockKind kind = default(BlockKind);
		// Embedding kind: when sfe() is false the font is not embedded; when it is true, sfg()
		// chooses a subset over a full embed.
		if(measurer.Metrics().sfe())
		{
			if(measurer.Metrics().sfg())
			{
				kind = BlockKind.EmbeddedSubset;
			}
			else
			{
				kind = BlockKind.Embedded;
			}
		}
		else
		{
			kind = BlockKind.NotEmbedded;
		}
		// The key combines name, style and embedding kind, so one face in bold and regular, or
		// embedded and not, gets separate entries; each key is created at most once.
		String key = MakeFontKey(measurer.FontName(), measurer.FontStyle(), kind);
		FontDescriptorWriter font = (FontDescriptorWriter)fonts[key];
		if(font == null)
		{
			font = (FontDescriptorWriter)FontBase.Create(this.context, measurer.FontStyle(), measurer.Metrics(), kind);
			fonts[key] = font;
		}
		return font;
	}

	private static string MakeFontKey(String fontName, FontStyle style, BlockKind kind)
	{
		return string.Format( new String(new char[] {
			(char)37,
			(char)115,
			(char)35
		}), fontName, (int)style, (int)kind);
	}

	/// <summary>
	/// Three paths. When patternCache.ivc(node) is false, a fresh brush is made and registered but
	/// not cached. When it is true, the cached brush is reused if ivd(node) is true; otherwise a
	/// new brush is made, registered and stored in the cache.
	/// </summary>
	internal FillBrush GetPattern(MarkupNode node)
	{
		FillBrush brush = default(FillBrush);
		if(patternCache.ivc(node))
		{
			if(!patternCache.ivd(node))
			{
				brush = FillBrush.pod(node, this.context);
				patterns[brush.GetCachedName()] = brush;
				patternCache.ivc(node, brush);
			}
			else
			{
				brush = patternCache.ive(node);
			}
		}
		else
		{
			brush = FillBrush.pod(node, this.context);
			patterns[brush.GetCachedName()] = brush;
		}
		return brush;
	}

	/// <summary>
	/// Makes a new graphics-state object on every call and registers it under its cached name.
	/// </summary>
	internal cei CreateExtGState()
	{
		cei state = new cei(this.context);
		extGStates[state.GetCachedName()] = state;
		return state;
	}

	internal ImageExportTask GetXObject(byte[] image, ImageCrop crop, ColorRange range)
	{
		// The hash of image bytes, crop and colour range keys a table reached through
		// context.sxk(), so a task already made there for that hash is reused. The task is also
		// recorded in this manager's own list so that it is written with these resources.
		int hash = ImageCrop.ComputeHashWith(image, crop, range);
		ImageExportTask task = (ImageExportTask)this.context.sxk().xObjects[hash];
		if(task == null)
		{
			task = new ImageExportTask(this.context, image, crop, range);
			this.context.sxk().xObjects[hash] = task;
		}
		xObjects[hash] = task;
		return task;
	}

	internal void WriteResources(StringTableWriter writer)
	{
		// Kinds with no registered entries write nothing, so only kinds in use appear.
		this.WriteResourceDictionary(ResourceKind.Font, writer);
		this.WriteResourceDictionary(ResourceKind.Pattern, writer);
		this.WriteResourceDictionary(ResourceKind.ExtGState, writer);
		this.WriteResourceDictionary(ResourceKind.XObject, writer);
	}

	internal void WriteAllResources(StringTableWriter writer)
	{
		// Each object's Write is called in the same kind order as WriteResources.
		WriteEntries(fonts, writer);
		WriteEntries(patterns, writer);
		WriteEntries(extGStates, writer);
		WriteEntries(xObjects, writer);
	}

	private void WriteResourceDictionary(ResourceKind kind, StringTableWriter writer)
	{
		SortedList list = GetResourceList(kind);
		if(list.Count == 0)
		{
			return;
		}
		// Writes the kind's dictionary name through a format string, then writes one entry per
		// registered object, with its cached name and index key, between mow() and mox(). Entries
		// come out in sorted key order.
		writer.mos(new String(new char[] {
			(char)37,
			(char)115,
			(char)32
		}), GetResourceName(kind));
		writer.mow();
		foreach(object item in list.GetValueList())
		{
			SectionNode node = (SectionNode)item;
			writer.mov(string.Format(new String(new char[] {
				(char)37,
				(char)115,
				(char)32
			}), node.GetCachedName()), node.GetIndexKey());
		}
		writer.mox();
	}

	private static void WriteEntries(SortedList list, StringTableWriter writer)
	{
		if(list.Count == 0)
		{
			return;
		}
		SectionNode node = null;
		foreach(object item in list.GetValueList())
		{
			node = (SectionNode)item;
			node.Write(writer);
		}
	}

	internal static string GetResourceName(ResourceKind kind)
	{
		return ((NamePair)resourceNames[kind]).Name;
	}

	internal static string GetResourcePrefix(ResourceKind kind)
	{
		return ((NamePair)resourceNames[kind]).Value;
	}

	private SortedList GetResourceList(ResourceKind kind)
	{
		switch(kind)
		{
			case ResourceKind.Font:
				return this.fonts;
			case ResourceKind.Pattern:
				return this.patterns;
			case ResourceKind.ExtGState:
				return this.extGStates;
			case ResourceKind.XObject:
				return this.xObjects;
		}
		// Reached only for a ResourceKind other than the four handled above.
		throw new InvalidOperationException (new String(new char[] {
			(char)85,
			(char)110,
			(char)112,
			(char)114,
			(char)111,
			(char)99,
			(char)101,
			(char)115,
			(char)115,
			(char)101,
			(char)100,
			(char)32,
			(char)82,
			(char)101,
			(char)115,
			(char)111,
			(char)117,
			(char)114,
			(char)99,
			(char)101,
			(char)84,
			(char)121,
			(char)112,
			(char)101
		}));
	}
}
