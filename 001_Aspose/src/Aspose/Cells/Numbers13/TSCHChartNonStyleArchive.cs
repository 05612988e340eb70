/*
 * Decodes a chart non-style message, whose field 1 holds the common style fields and whose field
 * 10000 holds the chart-specific non-style properties.
 */
using Aspose.Cells.Charts;


namespace Aspose.Cells.Numbers13
{
	internal class TSCHChartNonStyleArchive
	{
		internal string name;

		internal string style_identifier;

		internal TSPReference parent;

		internal bool is_variation;

		internal TSPReference stylesheet;

		internal ChartNonStyleArchive _ChartNonStyleArchive;

		/// <summary>
		/// Both arguments are accepted and discarded; nothing is stored.
		/// </summary>
		internal TSCHChartNonStyleArchive(Numbers13Data data, Worksheet sheet) {}
		/// <summary>
		/// Reads tags straight away with no length prefix, as the drawable reader also does. Field
		/// 1 is nested, so ReadStyleArchive consumes its length before reading its own tags.
		/// </summary>
		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			while (true)
			{
			    var tag = impProtobuf.ReadTag();

			    switch (tag.FieldIndex)
			    {
						case 0:
							return;
						case 1:
							ReadStyleArchive(impProtobuf);
							break;
						case 10000:
							_ChartNonStyleArchive = new ChartNonStyleArchive();
							_ChartNonStyleArchive.Read(impProtobuf);
							break;
						default:
							impProtobuf.SkipField(tag.WireType);
							break;
			    }
			}
		}

		private void ReadStyleArchive(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			int num = impProtobuf.ReadLength();
			while (true)
			{
			    var tag = impProtobuf.ReadTag();

			    switch (tag.FieldIndex)
			    {
						case 0:
							return;
						case 1:
							name = impProtobuf.ReadString();
							break;
						case 2:
							style_identifier = impProtobuf.ReadString();
							break;
						case 3:
							// parent and stylesheet are references to other objects and are kept
							// as read.
							parent = TSPReference.Read(impProtobuf);
							break;
						case 4:
							is_variation = impProtobuf.ReadBool();
							break;
						case 5:
							stylesheet = TSPReference.Read(impProtobuf);
							break;
						default:
							impProtobuf.SkipField(tag.WireType);
							break;
			    }
			}
		}
	}
}
