/*
 * Writes a sensitivity label collection as an XML part: a standalone declaration, then one root
 * element with a single attribute, then one child element for each label, then the end of the
 * root.
 */
using Aspose.Cells.Metas;
using System.Diagnostics;

internal sealed class SensitivityLabelsWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SensitivityLabelCollection labels;

	internal SensitivityLabelsWriter(SensitivityLabelCollection sensitivityLabels)
	{
		labels = sensitivityLabels;
	}

	internal override void WriteTo(XmlStreamWriter writer)
	{
		writer.WriteStandalone(true);
		writer.WriteSimpleElement(StringTable.GetString(-301176491));
		writer.WriteEscapedAttribute(StringTable.GetString(-301175112), StringTable.GetString(-301175121));
		foreach (SensitivityLabel item in labels)
		{
			WriteLabel(writer, item);
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}

	/// <summary>
	/// Each label's attributes are written in a fixed order. Enabled and Removed map to the same
	/// pair of strings. Assignment value 0 gets one string and every other value shares a second.
	/// MarkType is written as its integer value.
	/// </summary>
	private static void WriteLabel(XmlStreamWriter writer, SensitivityLabel label)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301175057));
		writer.WriteEscapedAttribute(StringTable.GetString(-301379500), label.LabelId);
		writer.WriteEscapedAttribute(StringTable.GetString(-301333141), label.Enabled ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666));
		writer.WriteEscapedAttribute(StringTable.GetString(-301176561), ((int)label.Assignment == 0) ? StringTable.GetString(-301415533) : StringTable.GetString(-301175074));
		writer.WriteEscapedAttribute(StringTable.GetString(-301176454), label.LabelSiteId);
		writer.WriteEscapedAttribute(StringTable.GetString(-301176459), NumberFormatter.FormatInt((int)label.MarkType));
		writer.WriteEscapedAttribute(StringTable.GetString(-301176485), label.Removed ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666));
		writer.WriteFullEndElement();
	}
}
