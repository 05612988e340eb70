/*
 * Copies summary properties from a non-null context into the two collections, then removes two
 * entries.
 */
using Aspose.Cells.Properties;

internal sealed class DocumentPropertyReader
{
	public DocumentPropertyReader()
	{
	}

	internal static void RemoveSummaryProperties(EncryptionContext context, BuiltInDocumentPropertyCollection builtInProperties, CustomDocumentPropertyCollection customProperties)
	{
		if (context != null)
		{
			DocumentPropertiesWriter3 writer = new DocumentPropertiesWriter3();
			writer.ReadProperties(context.udu(), builtInProperties, customProperties);
			// The removals come after ReadProperties, so those entries are still visible to the
			// read.
			context.udu().Remove(StringTable.xjd(-301379677));
			context.udu().Remove(StringTable.xjd(-301379703));
		}
	}
}
