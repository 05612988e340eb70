/*
 * Splits a list of layout nodes into runs of consecutive characters that TextClassifier gives the
 * same key and script kind. Each run is shaped through GlyphRunBuilder2 with fonts registered from
 * the style host, and every resulting node is converted into a LayoutRun2. If shaping a run fails,
 * that run's unshaped nodes are used instead, so every group still reaches the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SegmentBuilder
{
	private readonly ITextMetrics metrics;

	internal SegmentBuilder(FontMeasure measure)
	{
		metrics = measure;
	}

	public List<ILayoutNode> BuildSegments(List<ILayoutNode> nodes)
	{
		var result = new List<ILayoutNode>();
		string currentKey = string.Empty;
		TextClassifier.ScriptKind currentKind = TextClassifier.ScriptKind.Unknown;
		bool first = true;
		var group = new List<ILayoutNode>();
		foreach (ILayoutNode node in nodes)
		{
			TextClassifier.ScriptKind kind;
			// For a key sequence A, A, B, the first two nodes form one group and the third starts
			// a new group when the key changes.
			string key = TextClassifier.DescribeChar((IDocumentStyle)metrics.GetFontFamily(), BuildOptions.Standard, (char)node.GetCode(), out kind);
			if (currentKey != key || currentKind != kind)
			{
				// first stops the empty starting group from being flushed when the first node's
				// key differs from the initial empty key.
				if (!first)
				{
					result.AddRange(BuildGroup(new GroupBucket(group, currentKey, currentKind)));
					group = new List<ILayoutNode>();
				}
			}
			first = false;
			group.Add(node);
			currentKey = key;
			currentKind = kind;
		}
		// The last group is flushed here; with empty input this builds one empty group keyed by
		// the empty string and Unknown.
		result.AddRange(BuildGroup(new GroupBucket(group, currentKey, currentKind)));
		return result.Select(ToLayoutRun).Cast<ILayoutNode>().ToList();
	}

	private float GetAdvance(ILayoutNode node)
	{
		char code = (char)node.GetCode();
		// Codes listed in Resources2.Indices get zero advance; other codes are measured with the
		// node's own style.
		if (!Resources2.Indices.Any(index => index == code))
		{
			return node.GetStyle().MeasureRange(node.GetOffset(), code);
		}
		return 0f;
	}

	private ITextMetrics GetMetrics(ILayoutNode node)
	{
		char code = (char)node.GetCode();
		// Uses the same test as GetAdvance: listed codes get no metrics.
		if (!Resources2.Indices.Any(index => index == code))
		{
			return node.GetStyle();
		}
		return null;
	}

	private List<ILayoutNode> BuildGroup(GroupBucket bucket)
	{
		List<ILayoutNode> result;
		var builder = new GlyphRunBuilder2(bucket.GetItems(), metrics);
		try
		{
			RegisterFont(BuildOptions.Standard, builder, bucket.GetKey(), bucket.GetMode());
			result = builder.ToGlyphData();
		}
		catch
		{
			result = bucket.GetItems();
		}
		return result;
	}

	private void RegisterFont(BuildOptions options, GlyphRunBuilder2 builder, string fontName, TextClassifier.ScriptKind kind)
	{
		if (fontName == null)
		{
			return;
		}
		IDocumentStyle style = (IDocumentStyle)metrics.GetFontFamily();
		var provider = new ItemProvider3(style);
		var host = style.Host();
		// Without a host or its primary fonts, nothing is registered; secondary fonts are required
		// only for non-Standard options.
		if (host == null || (host.GetPrimaryFonts() == null || options != BuildOptions.Standard && host.GetSecondaryFonts() == null))
		{
			return;
		}
		FontEntry entry = options == BuildOptions.Standard
			? host.GetPrimaryFonts().GetEntries()[fontName]
			: host.GetSecondaryFonts().GetEntries()[fontName];
		if (entry == null)
		{
			throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580469280), fontName));
		}
		ChunkRecord record = entry.GetRecord();
		if (record == null)
		{
			return;
		}
		// A version other than 65535 is registered directly; 65535 instead registers each code
		// that GlyphCodeMapper derives from the record and the font names.
		if (record.GetVersion() != 65535)
		{
			provider.GetTable(options).Register(record.GetVersion(), builder);
			return;
		}
		IHandlerRegistry registry = provider.GetTable(options);
		NamedItemList2 names = options == BuildOptions.Standard
			? host.GetPrimaryFonts().GetNames()
			: host.GetSecondaryFonts().GetNames();
		foreach (ushort code in GlyphCodeMapper.GetCodes(options, kind, record, names))
		{
			registry.Register(code, builder);
		}
	}

	private LayoutRun2 ToLayoutRun(ILayoutNode node)
	{
		return new LayoutRun2(node.GetOffset(), node.GetCode(), GetMetrics(node), node.GetChildren(), node.GetOrder(), GetAdvance(node), node.GetHeight(), node.GetLevel());
	}

	private sealed class GroupBucket
	{
		private readonly List<ILayoutNode> items;
		private readonly string key;
		private readonly TextClassifier.ScriptKind mode;

		public GroupBucket(List<ILayoutNode> items, string key, TextClassifier.ScriptKind mode)
		{
			this.items = items;
			this.key = key;
			this.mode = mode;
		}

		public List<ILayoutNode> GetItems()
		{
			return items;
		}

		public string GetKey()
		{
			return key;
		}

		public TextClassifier.ScriptKind GetMode()
		{
			return mode;
		}
	}
}
