/*
 * Base for loaders that connect an entry in a package to a separate resource part. LoadResource
 * looks for the entry's index item whose kind ends with a suffix and resolves that item's path. It
 * reuses a component already registered under that path, or else reads the component from the
 * package, and keeps the result as the current context. ResolveResource goes the other way: it
 * names the context, or finds or generates a name, writes the resource into the package if it is
 * not there yet, and records the name on the entry. Subclasses supply creation, naming and
 * reading. CopyFrom fills attributes, which ApplyThumbnailSize checks to avoid adding size or
 * orientation data that is already present.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal abstract class ResourceLoader10
{
	internal abstract EntryCollection2 CreateResource(ResourceRegistry4 registry, ResourceEntry5 entry);

	internal abstract string ComputeName(ResourceRegistry4 registry, EntryCollection2 collection);

	internal abstract string FindExistingName(ResourceRegistry4 registry);

	internal abstract string GenerateName(ResourceRegistry4 registry);

	internal abstract EntryCollection2 ReadResource(string name, Stream stream);

	/// <summary>
	/// This flag makes Reset clear things only once; no member here sets it back to false.
	/// </summary>
	private bool isReset = false;

	private ContextHolder9 context = new ContextHolder9();

	internal Dictionary<string, IRenderable> attributes = new Dictionary<string, IRenderable>();

	protected ResourceLoader10()
	{
	}

	internal void AddToCache(EntryCollection2 value)
	{
		this.context.SetContext(value);
	}

	internal void LoadResource(StreamPackage package, ResourceEntry5 entry, ResourceRegistry4 registry)
	{
		ResourceEntry3 link = ResourceLoader10.FindEntryBySuffix(entry, StringDecoder2.GetString(1581240978));
		if (link == null)
		{
			return;
		}
		string text = ResourceTree.ResolvePath(entry.GetArchivePath(), link.GetPath());
		// An empty resolved path ends loading without an error and leaves the context unchanged.
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		EntryCollection2 collection = registry.GetComponentByName(text);
		if (collection != null)
		{
			registry.RegisterComponent(this, text, collection);
			this.context.SetContext(collection);
		}
		else
		{
			Stream stream = package.ResolveStream(SvgParser.ResolvePath(text), null);
			// A missing or zero-length part throws ArgumentException naming the path, and nothing
			// is registered.
			if (stream == null || stream.Length == 0L)
			{
				throw new ArgumentException(string.Format(StringDecoder2.GetString(1581241020), text));
			}
			// The stream is moved back to the start before ReadResource, so reading does not begin
			// from a stale position.
			stream.Seek(0L, SeekOrigin.Begin);
			this.context.SetContext(this.ReadResource(text, stream));
			registry.RegisterComponent(this, text, this.context.GetContext());
		}
	}

	internal void ResolveResource(ResourceRegistry4 registry, StreamPackage package, ResourceEntry5 entry)
	{
		string text;
		if (this.context.GetContext() != null)
		{
			// A title the context already has is kept; ComputeName is called only when the title
			// is null.
			this.context.GetContext().SetTitle(this.context.GetContext().GetTitle() ?? this.ComputeName(registry, this.context.GetContext()));
			if (!package.GetItems().Contains(this.context.GetContext().GetTitle()))
			{
				ResourceEntry5 created = new ResourceEntry5(this.context.GetContext().GetTitle(), StringDecoder2.GetString(1580252157));
				// The second argument is true only when this loader is a ConfigDocument.
				this.context.GetContext().Save(created.OpenStream(), this is ConfigDocument);
				// The new part is added only if Save wrote at least one byte.
				if (created.OpenStream().Length > 0L)
				{
					package.GetItems().Add(created);
				}
			}
			// The entry's attribute is set only when the package holds the name, so an empty save
			// leaves the attribute unset.
			if (package.GetItems().Contains(this.context.GetContext().GetTitle()))
			{
				entry.GetEntryIndex().SetAttribute(StringDecoder2.GetString(1580252079), this.context.GetContext().GetTitle(), false);
			}
		}
		else
		{
			// When an existing name is found, the entry just points to it and nothing is written.
			text = this.FindExistingName(registry);
			if (text != null)
			{
				entry.GetEntryIndex().SetAttribute(StringDecoder2.GetString(1580252079), text, false);
			}
			else
			{
				// With no context and no existing name, a new resource is created under the
				// generated name, and it also becomes the current context.
				text = this.GenerateName(registry);
				if (!package.GetItems().Contains(text))
				{
					ResourceEntry5 created = new ResourceEntry5(text, StringDecoder2.GetString(1580252157));
					this.context.SetContext(this.CreateResource(registry, created));
					this.context.GetContext().Save(created.OpenStream(), this is ConfigDocument);
					if (created.OpenStream().Length > 0L)
					{
						package.GetItems().Add(created);
					}
				}
				if (package.GetItems().Contains(text))
				{
					entry.GetEntryIndex().SetAttribute(StringDecoder2.GetString(1580252079), text, false);
				}
			}
		}
	}

	internal EntryCollection2 ApplyThumbnailSize(EntryCollection2 collection, SizeF size)
	{
		if (size.IsEmpty)
		{
			return collection;
		}
		// A square size counts as not landscape and gets the Alternate marker.
		bool landscape = size.Width > size.Height;
		// Both sides are scaled by 0.75 and then converted. For example, 800 by 600 becomes 600 by
		// 450 before the conversion.
		int width = (int)UnitConversion.PointsToHundredthsOfMillimeter(size.Width * 0.75f);
		int height = (int)UnitConversion.PointsToHundredthsOfMillimeter(size.Height * 0.75f);
		PageSizeRegistry.PaperSize paperSize = PageSizeRegistry.PaperSize.FindClosest(new Size(width, height));
		if (!this.attributes.ContainsKey(StringDecoder2.GetString(1580242939)))
		{
			// When no known paper size matches, an explicit width and height are added along with
			// the unknown size entry.
			if (paperSize.Name() == PageSizeRegistry.PaperSize.Unknown.Name())
			{
				collection.AddRange(new IRenderable[] { new PaperWidth(width) });
				collection.AddRange(new IRenderable[] { new PaperHeight(height) });
			}
			collection.AddRange(new IRenderable[] { new PageSizeRegistry(new PageSizeRegistry.SizeEntry[] { paperSize }) });
		}
		if (!this.attributes.ContainsKey(StringDecoder2.GetString(1580242526)))
		{
			collection.AddRange(new IRenderable[] { landscape ? new MarkerSet(new MarkerSet.Marker[] { MarkerSet.Marker.Standard }) : new MarkerSet(new MarkerSet.Marker[] { MarkerSet.Marker.Alternate }) });
		}
		return collection;
	}

	internal void CopyFrom(ResourceLoader10 other)
	{
		// A null loader or context is allowed. Entries from the current context are written last,
		// so they win over the other loader's entries on the same key.
		Dictionary<string, IRenderable> source = (other == null) ? null : other.attributes;
		EntryCollection2 current = (this.context == null) ? null : this.context.GetContext();
		if (source != null)
		{
			foreach (KeyValuePair<string, IRenderable> pair in source)
			{
				this.attributes[pair.Key] = pair.Value;
			}
		}
		if (current != null)
		{
			foreach (string key in current)
			{
				this.attributes[key] = current.Find(key);
			}
		}
	}

	internal virtual void Reset()
	{
		if (this.isReset)
		{
			return;
		}
		this.context.SetContext(null);
		this.attributes.Clear();
		this.isReset = true;
	}

	internal static ResourceEntry3 FindEntryBySuffix(ResourceEntry5 entry, string suffix)
	{
		// Returns the first index item whose kind ends with the formatted suffix, or null if none
		// matches.
		foreach (ResourceEntry3 item in entry.GetEntryIndex())
		{
			if (item.GetKind().EndsWith(string.Format(StringDecoder2.GetString(1580293588), suffix)))
			{
				return item;
			}
		}
		return null;
	}
}
