/*
 * Collects resources into a package archive. Named entries and byte elements come from the base
 * cache, and every name handed out is also recorded in the current manifest file's index.
 * BeginVersionResource creates that manifest file and must run before GetKeyName or
 * GetOrCreateElement, both of which dereference it. Flush adds one archive entry per cached type
 * and one content file per cached element.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ResourceEmitter : ResourceCacheBase
{
	private readonly PackageArchive archive;

	private ContentFile manifest;

	private DataModel resourceMap;

	internal ResourceEmitter(IGraphicsContext context, PackageArchive archive) : base(context, StringDecoder2.GetString(1580293026))
	{
		this.archive = archive;
	}

	internal override string GetKeyName(IFontMetrics metrics)
	{
		string name = base.GetKeyName(metrics);
		this.manifest.GetIndex().SetValue(StringDecoder2.GetString(1580251437), name, false);
		return name;
	}

	internal override ResourceEntry GetOrCreateElement(byte[] data)
	{
		ResourceEntry entry = base.GetOrCreateElement(data);
		this.manifest.GetIndex().SetValue(StringDecoder2.GetString(1580251437), entry.GetEntryName(), false);
		return entry;
	}

	internal override void Flush()
	{
		foreach (KeyValuePair<string, ICodeTable> pair in this.GetTypeCache())
		{
			// Each type cache entry is wrapped through ArchiveEncryptor.CreateEntry, using its
			// cache key as the name.
			this.archive.GetEntries().Add(ArchiveEncryptor.CreateEntry(pair.Value, pair.Key, true));
		}
		foreach (ResourceEntry entry in this.GetElementCache().Values)
		{
			// The decoder is used only to read the header that selects the content type, and it is
			// disposed after each element.
			using (IImageDecoder2 decoder = this.GetContext().CreateDecoder(entry.GetEntryData()))
			{
				ContentFile file = ResourceEmitter.CreateFile(entry, decoder.GetHeader());
				this.archive.GetEntries().Add(file);
			}
		}
	}

	internal void BeginVersionResource(int version)
	{
		// The version number is formatted into the file name, and the file is added to the archive
		// before it becomes the manifest.
		ContentFile file = new ContentFile(string.Format(StringDecoder2.GetString(1580251628), version), StringDecoder2.GetString(1580251529));
		this.archive.GetEntries().Add(file);
		this.manifest = file;
	}

	private static ContentFile CreateFile(ResourceEntry entry, ImageFormat3 format)
	{
		ContentFile file = new ContentFile(entry.GetEntryName(), ResourceEmitter.GetContentType(format));
		Stream stream = file.GetContentStream();
		stream.Write(entry.GetEntryData(), 0, entry.GetEntryData().Length);
		return file;
	}

	private static string GetContentType(ImageFormat3 format)
	{
		if (format == ImageFormat3.Png)
		{
			return StringDecoder2.GetString(1580723857);
		}
		if (format == ImageFormat3.Jpeg)
		{
			return StringDecoder2.GetString(1580723841);
		}
		if (format == ImageFormat3.Gif)
		{
			return StringDecoder2.GetString(1580722496);
		}
		// Formats other than PNG, JPEG and GIF throw here, which stops Flush after the files added
		// so far.
		throw new InvalidOperationException(StringDecoder2.GetString(1580251578));
	}

	internal PackageArchive GetOutputSink()
	{
		return this.archive;
	}

	internal ContentFile GetManifestResource()
	{
		return this.manifest;
	}

	internal DataModel GetResourceMap()
	{
		return this.resourceMap;
	}

	internal void SetResourceMap(DataModel value)
	{
		this.resourceMap = value;
	}
}
