/*
 * Writes one XML part listing the slicers in a collection that belong to a given owner key.
 * WriteContent opens the root element, writes the namespace attributes, writes one child element
 * per matching slicer, then closes the root and flushes. Optional attributes are written only when
 * they differ from their default values, so a slicer with all defaults gets just its three naming
 * attributes.
 */
namespace Aspose.Cells;

using System.Diagnostics;
using Aspose.Cells.Slicers;

internal sealed class SlicerCollectionWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SlicerCollection slicers;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string ownerKey;

	internal SlicerCollectionWriter(SlicerCollection slicerCollection, string key)
	{
		slicers = slicerCollection;
		ownerKey = key;
	}

	internal override void WriteContent(XmlStreamWriter writer)
	{
		// Namespace attributes must follow the root start tag and precede any child element, which
		// is why they are written before WriteSlicers.
		writer.WriteStandalone(true);
		writer.WriteSimpleElement(StringTable.GetString(-301158994));
		WriteNamespaces(writer);
		WriteSlicers(writer);
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	private void WriteSlicers(XmlStreamWriter writer)
	{
		// A null or empty collection still produces the root element, with no children.
		if (slicers == null || slicers.Count <= 0)
		{
			return;
		}
		Slicer slicer = null;
		for (int i = 0; i < slicers.Count; i++)
		{
			slicer = slicers[i];
			// This is ParentKey == ownerKey, an ordinal comparison in which two nulls are equal.
			if (!(slicer.ParentKey != ownerKey))
			{
				writer.WriteSimpleElement(StringTable.GetString(-301159016));
				// Name, cache name and caption are always written, as an empty string when null or
				// empty.
				writer.WriteEscapedAttribute(StringTable.GetString(-301357850), OrEmpty(slicer.InternalName));
				writer.WriteEscapedAttribute(StringTable.GetString(-301159029), OrEmpty(slicer.SlicerCache.Name));
				writer.WriteEscapedAttribute(StringTable.GetString(-301241433), OrEmpty(slicer.Caption));
				// The start item is written only when positive, and the column count only when it
				// is not 1.
				if (slicer.StartItem > 0)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301159033), EnumStringConverter.FormatNumber(slicer.StartItem));
				}
				if (1 != slicer.NumberOfColumns)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301107363), EnumStringConverter.FormatNumber(slicer.NumberOfColumns));
				}
				// The level is omitted when 0.
				if (slicer.Level != 0)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301158921), EnumStringConverter.FormatNumber(slicer.Level));
				}
				// The style name is written only when it differs from a fixed table string.
				if (StringTable.GetString(-301095596) != slicer.GetStyleName())
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301208447), slicer.GetStyleName());
				}
				// Only a hidden caption and a locked position produce attributes; the opposite
				// states are left out.
				if (!slicer.CaptionShown)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301158937), StringTable.GetString(-301355666));
				}
				if (slicer.LockedPosition)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301158955), StringTable.GetString(-301362082));
				}
				// The row height is written only when it is non-zero.
				if (slicer.RowHeightEmu != 0)
				{
					writer.WriteEscapedAttribute(StringTable.GetString(-301118779), EnumStringConverter.FormatNumber(slicer.RowHeightEmu));
				}
				// Extension content goes after all attributes, because no attribute can be written
				// once content starts.
				if (slicer.ExtensionXml != null)
				{
					writer.WriteText(slicer.ExtensionXml);
				}
				writer.WriteFullEndElement();
			}
		}
	}

	private bool IsMissing(string value)
	{
		return string.IsNullOrEmpty(value);
	}

	/// <summary>
	/// Maps both null and empty to an empty string.
	/// </summary>
	private string OrEmpty(string value)
	{
		if (IsMissing(value))
		{
			return string.Empty;
		}
		return value;
	}

	private void WriteNamespaces(XmlStreamWriter writer)
	{
		writer.WriteEscapedAttribute(StringTable.GetString(-301380479), ConstantsHolder.Text4);
		writer.WriteEscapedAttribute(StringTable.GetString(-301081430), StringTable.GetString(-301081445));
		writer.WriteEscapedAttribute(StringTable.GetString(-301122392), StringTable.GetString(-301208323));
		writer.WriteEscapedAttribute(StringTable.GetString(-301293904), ConstantsHolder.Text2);
	}
}
