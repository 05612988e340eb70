/*
 * Reads an archive opened from a stream and hands each item listed by the root document to
 * PageBuilder, which calls back here for resources. Projects, manifests, entry indexes and fonts
 * are cached per item label and filled lazily on first request. Dispose releases the archive.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class OfdReader : IDisposable
{
	private readonly ArchiveWriter2 archive;

	private readonly Dictionary<string, Project> projects = new Dictionary<string, Project>();

	private readonly Dictionary<string, Manifest> fontManifests = new Dictionary<string, Manifest>();

	private readonly Dictionary<string, Manifest> streamManifests = new Dictionary<string, Manifest>();

	private readonly Dictionary<string, ConfigDocument3> entryIndexes = new Dictionary<string, ConfigDocument3>();

	/// <summary>
	/// The key is the item label with the id appended, so label a with id 12 gives a12.
	/// </summary>
	private readonly Dictionary<string, DraneZo.Text.Font> fonts = new Dictionary<string, DraneZo.Text.Font>();

	internal OfdReader(Stream stream)
	{
		archive = ArchiveWriter2.ftod(stream);
	}

	/// <summary>
	/// Builds a reader over the stream and adds its pages to the document.
	/// </summary>
	internal static void Load(DraneZo.Document document, Stream stream, DraneZo.OfdLoadOptions options)
	{
		new OfdReader(stream).LoadPages(document);
	}

	internal ManifestDocument OpenRootDocument()
	{
		return ManifestDocument.LoadFromPackage(archive, StringDecoder2.GetString(1580952161), Array.Empty<string>());
	}

	internal Project GetDocument(ElementDefinition item)
	{
		if (projects.TryGetValue(item.GetLabel(), out var value))
		{
			return value;
		}
		value = Project.Load(archive, item.GetLabel(), Array.Empty<string>());
		projects[item.GetLabel()] = value;
		return value;
	}

	internal ReportDefinition2 OpenFileRelative(ElementDefinition item, XmlEntry entry)
	{
		// Loads the entry by its label, passing the item's label as the one context path.
		return ReportDefinition2.Load(archive, entry.GetLabel(), new string[1] { item.GetLabel() });
	}

	internal ReportDefinition2 OpenPageResource(ElementDefinition item, ElementInfo info)
	{
		return ReportDefinition2.Load(archive, info.aobp(), new string[1] { item.GetLabel() });
	}

	/// <summary>
	/// Loads only the first listed name, since the loop breaks after one pass. When none is listed,
	/// null is returned and nothing is cached, so later calls try again.
	/// </summary>
	internal Manifest GetFontResource(ElementDefinition item)
	{
		string text = item.GetLabel();
		if (fontManifests.TryGetValue(text, out var value))
		{
			return value;
		}
		Project project = GetDocument(item);
		if (project.GetIdentity() != null && project.GetIdentity().dhoj() != null)
		{
			string[] array = project.GetIdentity().dhoj();
			foreach (string text2 in array)
			{
				value = Manifest.Load(archive, text2, new string[1] { item.GetLabel() });
				fontManifests[text] = value;
				break;
			}
		}
		return value;
	}

	/// <summary>
	/// Gives null for a missing id or a missing font manifest.
	/// </summary>
	internal XmlRecord2 GetPageEntry(ElementDefinition item, uint? id)
	{
		if (!id.HasValue)
		{
			return null;
		}
		return GetFontResource(item)?.FindMember(id.Value);
	}

	/// <summary>
	/// Works like GetFontResource, but uses the other name list and its own cache.
	/// </summary>
	internal Manifest GetStreamResource(ElementDefinition item)
	{
		string key = item.GetLabel();
		if (streamManifests.TryGetValue(key, out var value))
		{
			return value;
		}
		Project project = GetDocument(item);
		if (project.GetIdentity() != null)
		{
			if (project.GetIdentity().dhon() != null)
			{
				string[] array = project.GetIdentity().dhon();
				foreach (string text in array)
				{
					value = Manifest.Load(archive, text, new string[1] { item.GetLabel() });
					streamManifests[key] = value;
					break;
				}
			}
		}
		return value;
	}

	internal Stream ReadResourceBytes(ElementDefinition item, uint id)
	{
		Manifest manifest = GetStreamResource(item);
		XmlElementReader block = manifest.FindBlock(id);
		if (block == null)
		{
			return null;
		}
		MemoryStream memoryStream = new MemoryStream();
		Stream stream = OpenResourceStream(item, manifest, block);
		try
		{
			stream.CopyTo(memoryStream);
		}
		finally
		{
			if (stream != null)
			{
				stream.Dispose();
			}
		}
		return memoryStream;
	}

	internal Stream OpenResourceStream(ElementDefinition item, Manifest manifest, XmlElementReader block)
	{
		// Joins the item's directory, the manifest name and the block text with a decoded
		// separator.
		string path = Path.GetDirectoryName(item.GetLabel()) + StringDecoder2.GetString(1580711127) + manifest.GetName() + StringDecoder2.GetString(1580711127) + block.GetValueText();
		return PdfHelpers.FindEntryWithFallback(archive, path, Array.Empty<string>()).dfld();
	}

	internal ConfigDocument2 FindLinkedObject(ElementDefinition item, XmlEntry entry)
	{
		Project project = GetDocument(item);
		// A null index is cached too, so a project with an empty title is not looked up again.
		if (!entryIndexes.TryGetValue(item.GetLabel(), out var value))
		{
			if (!string.IsNullOrEmpty(project.GetTitle()))
			{
				value = ConfigDocument3.LoadFromResource(archive, project.GetTitle(), new string[1] { item.GetLabel() });
			}
			entryIndexes[item.GetLabel()] = value;
		}
		if (value == null)
		{
			return null;
		}
		// Returns the first entry whose object number equals the order, loaded with both the item
		// label and the title as context.
		foreach (XmlObjectInfo info in value.GetEntries())
		{
			if (info.GetObjectNumber() == entry.GetOrder())
			{
				return ConfigDocument2.Load(archive, info.GetName(), new string[2]
				{
					item.GetLabel(),
					project.GetTitle()
				});
			}
		}
		return null;
	}

	internal DraneZo.Text.Font GetFont(ElementDefinition item, uint id, string fontName)
	{
		string key = item.GetLabel() + id.ToString();
		if (fonts.TryGetValue(key, out var value))
		{
			return value;
		}
		Manifest manifest = GetFontResource(item);
		// Failures are not cached and are retried on the next call.
		if (manifest == null || !manifest.GetEventsById().TryGetValue(id, out var metadata))
		{
			return null;
		}
		value = PdfHelpers.LoadFont(archive, item, metadata, fontName);
		fonts[key] = value;
		return value;
	}

	/// <summary>
	/// Pages are built in the order the root document lists its items.
	/// </summary>
	internal void LoadPages(DraneZo.Document document)
	{
		foreach (ElementDefinition item in OpenRootDocument().GetItems())
		{
			new PageBuilder(this, item).ctux(document);
		}
	}

	public void Dispose()
	{
		archive.Dispose();
	}
}
