/*
 * Writes the workbook theme as an XML part. WriteTo loads a document tree from the theme's raw
 * bytes, else from the theme entry of the source package, else from a bundled template, then
 * UpdateTree edits it and the tree is written in OOXML mode. UpdateTree renames the root from the
 * export context's theme and rebuilds one nested element through WriteColors. The tree field is
 * shared state: WriteTo must set it before UpdateTree or the Add helpers run. With the
 * workbook-only constructor the context is null, so package loading and renaming are skipped.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class ChartPartWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private ExportContext7 context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ChartSheetTree tree;

	internal ChartPartWriter(ExportContext7 exportContext)
	{
		context = exportContext;
		workbook = exportContext.Workbook;
	}

	internal ChartPartWriter(Workbook book)
	{
		workbook = book;
	}

	internal override void WriteTo(XmlStreamWriter writer)
	{
		// Nothing is written when the write options skip the theme.
		if (!workbook.WriteOptions.SkipTheme())
		{
			byte[] rawData = workbook.GetTheme().RawData;
			if (rawData == null)
			{
				// Reusing the package entry needs a context with an open archive; otherwise the
				// built-in template is parsed.
				if (HasSourceTheme() && context != null && context.Archive != null)
				{
					ArchiveEntry part = context.Archive.GetEntry(workbook.SourceFile.ThemePath);
					Stream val = context.Archive.OpenEntry(part);
					try
					{
						tree = DocumentHelpers.LoadStream(val);
					}
					finally
					{
						// The entry stream is closed even if parsing throws.
						val.Close();
					}
				}
				else
				{
					byte[] buffer = ResourceLoader3.LoadTemplate();
					tree = DocumentHelpers.LoadStream(new MemoryStream(buffer));
				}
			}
			else
			{
				MemoryStream val2 = new MemoryStream(rawData);
				try
				{
					tree = DocumentHelpers.LoadStream(val2);
				}
				finally
				{
					((IDisposable)val2).Dispose();
				}
			}
			UpdateTree();
			writer.SetOoxmlMode(true);
			tree.WriteTo(writer);
			writer.Flush();
		}
	}

	private bool HasSourceTheme()
	{
		// The source theme is reused only when the workbook came from a package and its theme is
		// unmodified.
		if (workbook.SourceFile == null || !workbook.SourceFile.IsPackage || workbook.GetTheme().IsModified)
		{
			return false;
		}
		return true;
	}

	internal static string BuildHeaderXml()
	{
		// Joins fifteen table strings, one of them used twice, into one string; 8000 only presets
		// the buffer capacity.
		return new StringBuilder(8000).Append(StringTable.GetString(-301154314)).Append(StringTable.GetString(-301154505))
			.Append(StringTable.GetString(-301154485))
			.Append(StringTable.GetString(-301154878))
			.Append(StringTable.GetString(-301157740))
			.Append(StringTable.GetString(-301157677))
			.Append(StringTable.GetString(-301158240))
			.Append(StringTable.GetString(-301154878))
			.Append(StringTable.GetString(-301158319))
			.Append(StringTable.GetString(-301158072))
			.Append(StringTable.GetString(-301156516))
			.Append(StringTable.GetString(-301156923))
			.Append(StringTable.GetString(-301167628))
			.Append(StringTable.GetString(-301168635))
			.Append(StringTable.GetString(-301168270))
			.ToString();
	}

	private void UpdateTree()
	{
		if (context != null)
		{
			string nameAttribute = tree.GetRoot().NameAttribute;
			TextAttribute val = tree.GetRoot().Attributes().Find(nameAttribute, null);
			if (val != null)
			{
				val.Value = context.Theme.GetName();
			}
		}
		NamedValueNode val2 = DocumentHelpers.FindElement(tree.GetRoot(), StringTable.GetString(-301168287));
		if (val2 != null)
		{
			NamedValueNode val3 = DocumentHelpers.FindElement(val2, StringTable.GetString(-301168299));
			// Old children are removed first, so the rewritten colors replace them rather than
			// adding to them.
			val3.RemoveChildren();
			WriteColors(val3);
		}
	}

	private void WriteColors(NamedValueNode node)
	{
		AddAttribute(node, StringTable.GetString(-301357850), workbook.GetTheme().SchemeName);
		ColorFormat[] colors = workbook.GetTheme().Colors;
		if (colors[0] == null)
		{
			workbook.GetTheme().InitColors();
		}
		// The first four entries are written swapped in pairs and the rest in order, so eight
		// entries come out as 1, 0, 3, 2, 4, 5, 6, 7.
		WriteColor(node, colors[1]);
		WriteColor(node, colors[0]);
		WriteColor(node, colors[3]);
		WriteColor(node, colors[2]);
		int num = colors.Length;
		for (int i = 4; i < num; i++)
		{
			WriteColor(node, colors[i]);
		}
	}

	private void WriteColor(NamedValueNode node, ColorFormat color)
	{
		// Null entries are skipped and produce no element.
		if (color == null)
		{
			return;
		}
		NamedValueNode val = AddElement(node, StringTable.GetString(-301288514), color.Name, StringTable.GetString(-301087184));
		// Automatic colors with a description get a child holding the description and current
		// color; all others get a different child with the formatted color plus any extra
		// attributes kept as a list in the color's properties.
		if (color.GetAutomatic() && color.Description != null)
		{
			NamedValueNode val2 = AddElement(val, StringTable.GetString(-301288514), StringTable.GetString(-301168315), StringTable.GetString(-301087184));
			AddAttribute(val2, StringTable.GetString(-301377566), color.Description);
			AddAttribute(val2, StringTable.GetString(-301166928), EnumStringConverter.FormatColor(color.GetColor()));
			return;
		}
		NamedValueNode val3 = AddElement(val, StringTable.GetString(-301288514), StringTable.GetString(-301131177), StringTable.GetString(-301087184));
		AddAttribute(val3, StringTable.GetString(-301377566), EnumStringConverter.FormatColor(color.GetColor()));
		object obj = color.Properties.Get(XmlElementKind.AttrList);
		if (obj == null)
		{
			return;
		}
		foreach (AttributeEntry item in (ArrayList)obj)
		{
			AddAttribute(val3, item.Name, item.Value);
		}
	}

	private void AddAttribute(NamedValueNode node, string name, string value)
	{
		// Nodes are created through tree so they belong to the document being written.
		TextAttribute val = tree.CreateAttribute(name);
		val.Value = value;
		node.Attributes().Add(val);
	}

	private void AddAttribute(NamedValueNode node, string prefix, string localName, string namespaceUri, string value)
	{
		TextAttribute val = tree.CreateAttribute(prefix, localName, namespaceUri);
		val.Value = value;
		node.Attributes().Add(val);
	}

	private NamedValueNode AddElement(NamedValueNode node, string prefix, string localName, string namespaceUri)
	{
		NamedValueNode val = tree.CreateElement(prefix, localName, namespaceUri);
		node.AppendChild(val);
		return val;
	}
}
