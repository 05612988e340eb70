/// <summary>
/// Writes name entries out as new package parts: one for the resolver's namespace table, and one
/// for each root part whose archive holds entries. Each new part is handed to the root through
/// bawr.
/// </summary>
internal sealed class ReportExporter
{
	private ReportExporter()
	{
	}

	public static void ExportAll(PartResolver resolver, bool indent)
	{
		ExportEntries(resolver, resolver.GetNamespaceTable(), string.Empty, indent);
		System.Collections.ArrayList parts = new System.Collections.ArrayList();
		// Matching parts are gathered before any export, because ExportEntries hands each new part
		// to GetRoot().bawr, the collection enumerated here.
		foreach (PackagePart2 part in resolver.GetRoot())
		{
			if (part.GetArchive().Count() > 0)
			{
				parts.Add(part);
			}
		}
		foreach (PackagePart2 part in parts)
		{
			ExportEntries(resolver, part.GetArchive(), part.GetPath(), indent);
		}
	}

	private static void ExportEntries(PartResolver resolver, NameRegistry2 entries, string partPath, bool indent)
	{
		// The path is split at its last slash, so "a/b.xml" gives folder "a/" and file "b.xml".
		// The empty path used for the namespace table gives two empty strings.
		int slashIndex = partPath.LastIndexOf('/');
		string folder = partPath.Substring(0, slashIndex + 1);
		string fileName = partPath.Substring(slashIndex + 1);
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// The fixed prefix is added only when the folder does not already begin with it, so it
		// never appears twice.
		builder.Append((!folder.StartsWith(StringTable.xjd(-301357307))) ? StringTable.xjd(-301357307) : string.Empty);
		builder.Append(folder);
		builder.Append(StringTable.xjd(-301383638));
		builder.Append(fileName);
		builder.Append(StringTable.xjd(-301383580));
		PackagePart2 part = new PackagePart2(builder.ToString(), StringTable.xjd(-301380796));
		ContentWriter writer = new ContentWriter(part.GetBuffer(), indent);
		writer.muw(StringTable.xjd(-301383372));
		writer.muy(StringTable.xjd(-301380479), StringTable.xjd(-301383400));
		foreach (NamedStringOptions entry in entries)
		{
			writer.mux(StringTable.xjd(-301383349));
			writer.muy(StringTable.xjd(-301379807), entry.GetPrimaryName());
			writer.muy(StringTable.xjd(-301381960), entry.GetSecondaryName());
			writer.muy(StringTable.xjd(-301383432), entry.GetTertiaryName());
			if (entry.IsEnabled())
			{
				writer.muy(StringTable.xjd(-301383528), StringTable.xjd(-301383537));
			}
			writer.muy();
		}
		writer.mux();
		resolver.GetRoot().bawr(part);
	}
}
