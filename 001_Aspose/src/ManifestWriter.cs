/*
 * Builds a manifest part that lists a default content type per file extension and an override per
 * part path, then adds the part to the archive. Parts are sorted into the two groups by label in
 * one pass, and all entries are written inside a single root element. The new part is added only
 * after writing, so it does not appear in its own manifest.
 */
using System;
using System.Collections;

internal sealed class ManifestWriter
{
	private ManifestWriter()
	{
	}

	public static void WriteArchive(ArchiveSource archive, bool indent)
	{
		SortedList2 defaults = new SortedList2();
		SortedList2 overrides = new SortedList2();
		foreach (PackagePart2 part in (IEnumerable)archive.bnvg())
		{
			string label = part.GetLabel();
			if (label != null)
			{
				// Parts with this label get no entry of their own; the same string is written as
				// the content type of the first fixed default below.
				if (label == StringTable.xjd(-301380796))
				{
					continue;
				}
				if (label == StringTable.xjd(-301248920) || label == StringTable.xjd(-301248904) || label == StringTable.xjd(-301427823) || label == StringTable.xjd(-301252496) || label == StringTable.xjd(-301252506) || label == StringTable.xjd(-301252524) || label == StringTable.xjd(-301380750))
				{
					// Each extension keeps the label of the first part seen with it; later parts
					// with that extension add nothing.
					if (!defaults.Contains(part.GetExtension()))
					{
						defaults.Add(part.GetExtension(), part.GetLabel());
					}
					continue;
				}
			}
			// Parts with a null label, or with a label outside the lists above, are recorded by
			// path.
			overrides.Add(part.GetPath(), part.GetLabel());
		}
		PackagePart2 manifestPart = new PackagePart2(StringTable.xjd(-301252166), string.Empty);
		ContentWriter writer = new ContentWriter(manifestPart.GetBuffer(), indent);
		writer.muw(StringTable.xjd(-301252185));
		writer.muy(StringTable.xjd(-301380479), StringTable.xjd(-301252205));
		foreach (DictionaryEntry entry in defaults)
		{
			WriteDefault((string)entry.Key, (string)entry.Value, writer);
		}
		WriteDefault(StringTable.xjd(-301381499), StringTable.xjd(-301380796), writer);
		WriteDefault(StringTable.xjd(-301381404), StringTable.xjd(-301381390), writer);
		foreach (DictionaryEntry entry in overrides)
		{
			WriteOverride((string)entry.Key, (string)entry.Value, writer);
		}
		writer.mux();
		archive.bnvg().bawr(manifestPart);
	}

	private static void WriteDefault(string extension, string contentType, ContentWriter writer)
	{
		writer.mux(StringTable.xjd(-301383558));
		writer.muy(StringTable.xjd(-301383564), extension);
		writer.muy(StringTable.xjd(-301383047), contentType);
		writer.muy();
	}

	private static void WriteOverride(string partName, string contentType, ContentWriter writer)
	{
		writer.mux(StringTable.xjd(-301383643));
		writer.muy(StringTable.xjd(-301383098), partName);
		writer.muy(StringTable.xjd(-301383047), contentType);
		writer.muy();
	}
}
