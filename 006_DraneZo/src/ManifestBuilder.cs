/*
 * Collects the resources that built pages refer to into a ResourcePack. Each load or
 * reference-name override first defers to the base class, then records the resulting name as a key
 * on currentFile. StartRootEntry or SetCurrentFile must therefore run before any of those calls.
 * RecordTargetName links the context's current page and target names in both directions.
 * EmitAllRecords then passes the name-to-pages map to ApplyImportMap, which adds an archive entry
 * for each cached source, assembly, module and blob whose name is a key of that map.
 * GroupItemsByKind merges each page's items by kind, and EnsureTargetKeys and HasTargetFor later
 * read that merged set.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ManifestBuilder : ReferenceCacheBase
{
	private readonly DocumentContext4 context;
	private readonly ResourcePack resourcePack;
	/// <summary>
	/// Entry that receives the keys recorded by the load overrides; it stays null until
	/// StartRootEntry or SetCurrentFile sets it.
	/// </summary>
	private ArchiveEntry2 currentFile;

	private LayoutState5 options;
	/// <summary>
	/// Items from every page passed through GroupItemsByKind, grouped by kind, with each item
	/// listed once per kind.
	/// </summary>
	private readonly IDictionary<ItemKind4, IList<BuildItem>> itemsByKind;
	/// <summary>
	/// Mirror indexes filled together by RecordTargetName; pagesByTarget is the map EmitAllRecords
	/// hands to ApplyImportMap.
	/// </summary>
	private readonly IDictionary<PageDocument2, IList<string>> targetsByPage = new Dictionary<PageDocument2, IList<string>>();
	private readonly IDictionary<string, IList<PageDocument2>> pagesByTarget = new Dictionary<string, IList<PageDocument2>>();
	internal ManifestBuilder(DocumentContext4 documentContext, ResourcePack pack) : base(StringTable5.Lookup(-845087352))
	{
		context = documentContext;
		resourcePack = pack;
		itemsByKind = new Dictionary<ItemKind4, IList<BuildItem>>();
	}

	/// <summary>
	/// Returns the base result unchanged and also adds it as a key on currentFile, so currentFile
	/// must not be null here.
	/// </summary>
	internal override string GetReferenceName(FontData2 font, string name = null)
	{
		string referenceName = base.GetReferenceName(font, name);
		currentFile.GetKeys().Add(StringTable5.Lookup(-845081614), referenceName, false);
		return referenceName;
	}

	internal override AssemblyInfo LoadAssembly(AssemblySource source, string name = null)
	{
		AssemblyInfo assembly = base.LoadAssembly(source, name);
		currentFile.GetKeys().Add(StringTable5.Lookup(-845081614), assembly.GetName(), false);
		return assembly;
	}

	internal override ModuleInfo2 LoadModule(ModuleSource source, string name = null)
	{
		ModuleInfo2 module = base.LoadModule(source, name);
		currentFile.GetKeys().Add(StringTable5.Lookup(-845081614), module.GetName(), false);
		return module;
	}

	internal override BlobRecord LoadDocument(SourceDocument2 document)
	{
		BlobRecord blob = base.LoadDocument(document);
		currentFile.GetKeys().Add(StringTable5.Lookup(-845081614), blob.GetName(), false);
		return blob;
	}

	/// <summary>
	/// Only the map's keys are consulted. Sources match on the file path looked up in
	/// sourceReferences. Assemblies, modules and blobs match on their name and must also still be
	/// present in the base class's matching dictionary.
	/// </summary>
	internal override void ApplyImportMap(IDictionary<string, IList<PageDocument2>> map)
	{
		foreach (KeyValuePair<string, CharacterMap4> source in GetSources())
		{
			if (!map.ContainsKey(sourceReferences[source.Value].GetFilePath()))
			{
				continue;
			}
			resourcePack.GetEntries().Add(EntryFactory.Create(source.Value, source.Key, false));
		}
		foreach (AssemblyInfo assembly in GetAssemblySources().Values)
		{
			if (map.ContainsKey(assembly.GetName()) && assemblySources.ContainsKey(assembly))
			{
				resourcePack.GetEntries().Add(CreateAssemblyEntry(assembly));
			}
		}
		foreach (ModuleInfo2 module in GetModuleSources().Values)
		{
			if (map.ContainsKey(module.GetName()) && moduleSources.ContainsKey(module))
			{
				resourcePack.GetEntries().Add(CreateModuleEntry(module));
			}
		}

		foreach (BlobRecord blob in GetDocumentSources().Values)
		{
			if (map.ContainsKey(blob.GetName()) && documentSources.ContainsKey(blob))
			{
				resourcePack.GetEntries().Add(CreateBlobEntry(blob));
			}
		}
	}
	/// <summary>
	/// Opens a new entry named after the page's source path, adds it to the pack and makes it
	/// current, so later loads record their keys on it.
	/// </summary>
	internal void StartRootEntry(PageDocument2 page)
	{
		ArchiveEntry2 entry = new ArchiveEntry2(page.GetSourcePath(), StringTable5.Lookup(-845079458));
		resourcePack.GetEntries().Add(entry);
		currentFile = entry;
	}
	/// <summary>
	/// The entry's second argument comes from the format detected in the assembly's bytes, so bytes
	/// in a format outside the four known kinds throw through CompressionName.
	/// </summary>
	private static ArchiveEntry2 CreateAssemblyEntry(AssemblyInfo assembly)
	{
		ImageKind kind = ImageCodec.DetectFormat(assembly.GetBytes());
		ArchiveEntry2 entry = new ArchiveEntry2(assembly.GetName(), CompressionName(kind));
		entry.GetStream().Write(assembly.GetBytes(), 0, assembly.GetBytes().Length);
		return entry;
	}
	private static ArchiveEntry2 CreateModuleEntry(ModuleInfo2 module)
	{
		ArchiveEntry2 entry = new ArchiveEntry2(module.GetName(), StringTable5.Lookup(-844222455));
		Stream stream = entry.GetStream();
		byte[] array = module.GetBytes();
		stream.Write(array, 0, module.GetBytes().Length);
		return entry;
	}
	private static ArchiveEntry2 CreateBlobEntry(BlobRecord blob)
	{
		ArchiveEntry2 entry = new ArchiveEntry2(blob.GetName(), StringTable5.Lookup(-844222401));
		Stream stream = entry.GetStream();
		byte[] array = blob.GetBytes();
		stream.Write(array, 0, blob.GetBytes().Length);
		return entry;
	}
	/// <summary>
	/// Jpeg, Png, Gif and Bmp each map to their own looked-up name; any other kind throws
	/// InvalidOperationException.
	/// </summary>
	internal static string CompressionName(ImageKind kind)
	{
		switch (kind)
		{
			case ImageKind.Jpeg:
				return StringTable5.Lookup(-844738684);
			case ImageKind.Png:
				return StringTable5.Lookup(-844738572);
			case ImageKind.Gif:
				return StringTable5.Lookup(-844738637);
			case ImageKind.Bmp:
				return StringTable5.Lookup(-844222221);
			default:
				throw new InvalidOperationException(StringTable5.Lookup(-845079541));
		}
	}
	/// <summary>
	/// Merges the current page's items into itemsByKind. For example, if page A contributes x and y
	/// under kind K and page B then contributes y and z, K holds x, y, z. Duplicates are found by a
	/// linear Contains search.
	/// </summary>
	internal void GroupItemsByKind()
	{
		KeyValuePair<int, PageDocument2> state = context.GetCurrentState();
		foreach (ItemKind4 key in state.Value.GetResources().GetItemsByKind().Keys)
		{
			IList<BuildItem> items = null;
			if (!itemsByKind.TryGetValue(key, out items))
			{
				items = new List<BuildItem>();
				itemsByKind.Add(key, items);
			}
			foreach (BuildItem item in context.GetCurrentState().Value.GetResources().GetItemsByKind()[key])
			{
				if (!items.Contains(item))
				{
					items.Add(item);
				}
			}
		}
	}
	/// <summary>
	/// If pages P1 and P2 both record "t", pagesByTarget["t"] is [P1, P2] and targetsByPage[P1]
	/// contains "t". Repeated calls for the same page and name add nothing.
	/// </summary>
	internal void RecordTargetName(string name)
	{
		IList<string> value;
		if (!targetsByPage.TryGetValue(context.GetCurrentState().Value, out value))
		{
			value = new List<string>();
			targetsByPage.Add(context.GetCurrentState().Value, value);
		}
		if (!value.Contains(name))
		{
			value.Add(name);
		}
		IList<PageDocument2> value2;
		if (!pagesByTarget.TryGetValue(name, out value2))
		{
			value2 = new List<PageDocument2>();
			pagesByTarget.Add(name, value2);
		}
		if (!value2.Contains(context.GetCurrentState().Value))
		{
			value2.Add(context.GetCurrentState().Value);
		}
	}
	/// <summary>
	/// Selects the current file's keys whose prefix, resolved against the file's path, is one of
	/// the page's recorded targets. A page with no recorded targets selects no keys.
	/// </summary>
	internal void FilterEntriesForTarget(PageDocument2 page)
	{
		IList<string> value = null;
		targetsByPage.TryGetValue(page, out value);
		Selection selection = new Selection(GetCurrentFile().GetPath());
		foreach (ResourceKey3 key in GetCurrentFile().GetKeys())
		{
			if (value != null && value.Contains(PathResolver.Resolve(GetCurrentFile().GetPath(), key.GetPrefix())))
			{
				selection.Add(key);
			}
		}
		GetCurrentFile().GetKeys().AddRange(selection);
	}
	/// <summary>
	/// Acts only on Glyph-kind items that really are GlyphElement instances. Their text is
	/// rewritten through FilterDisplayText unless their font is listed in the context's source file
	/// names.
	/// </summary>
	internal void EnsureTargetKeys()
	{
		IList<BuildItem> value;
		if (!itemsByKind.TryGetValue(ItemKind4.Glyph, out value))
		{
			return;
		}
		foreach (BuildItem item in value)
		{
			GlyphElement glyph = (object)item as GlyphElement;
			if (glyph == null)
			{
				continue;
			}
			if (!context.GetSourceFileNames().ContainsKey(glyph.GetFont()))
			{
				glyph.SetText(FilterDisplayText(glyph.GetFont(), glyph.GetText(), null));
			}
		}
	}
	/// <summary>
	/// A null source is ignored. Otherwise its path is replaced by the loaded assembly's name, and
	/// LoadAssembly also records that name as a key.
	/// </summary>
	internal void UpdateFolderName(AssemblySource source)
	{
		if (source != null)
		{
			source.SetFilePath(LoadAssembly(source, source.GetFilePath()).GetName());
		}
	}
	/// <summary>
	/// A font listed in the context's source file names keeps its path and gets a key added
	/// directly. Any other font is renamed through GetReferenceName, which records the key itself.
	/// </summary>
	internal void ApplyEntryName(EmbeddedFont font)
	{
		if (font == null)
		{
			return;
		}
		if (context.GetSourceFileNames().ContainsKey(font))
		{
			FilterDisplayText(font, string.Empty, font.GetFilePath());
			GetCurrentFile().GetKeys().Add(StringTable5.Lookup(-845081614), font.GetFilePath(), false);
		}
		else
		{
			font.SetFilePath(GetReferenceName(font.GetFontProgram(), font.GetFilePath()));
		}
	}
	internal void ApplyStreamName(ModuleSource source)
	{
		if (source != null)
		{
			source.SetFilePath(LoadModule(source, source.GetFilePath()).GetName());
		}
	}
	internal void EmitAllRecords()
	{
		ApplyImportMap(pagesByTarget);
	}
	internal ResourcePack GetArchive()
	{
		return resourcePack;
	}
	internal ArchiveEntry2 GetCurrentFile()
	{
		return currentFile;
	}
	internal void SetCurrentFile(ArchiveEntry2 entry)
	{
		currentFile = entry;
	}
	internal LayoutState5 GetOptions2()
	{
		return options;
	}
	internal void SetOptions(LayoutState5 value)
	{
		options = value;
	}
	/// <summary>
	/// True when the node's build item was grouped under the Node kind, or when the context holds a
	/// non-null value for the node's scope name.
	/// </summary>
	internal bool HasTargetFor(ItemNode2 node)
	{
		if (itemsByKind.ContainsKey(ItemKind4.Node) && itemsByKind[ItemKind4.Node].Contains(node.GetBuildItem()))
		{
			return true;
		}
		return context.GetScopeValue(node.GetScopeName()) != null;
	}
	internal string ComputeKeyName(BindingFactory factory)
	{
		return factory.ComputeName(context);
	}
	internal string LookupAlias(string name)
	{
		return context.GetScopeValue(name);
	}
}
