/*
 * Holds default chart style settings decoded from one protobuf message: opacities, bar and set
 * gaps, border and layer flags, paragraph style indexes and hidden-data skipping. Read consumes a
 * length prefix, then reads tags until one with field index 0 arrives. It stores fields 1, 10, 13,
 * 15–18 and 20–22 in the matching members and skips every other field by its wire type.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
	internal class ChartStyleArchive
	{
		internal float tschchartinfodefault3dchartopacity;

		internal float tschchartinfodefaultborderopacity;

		internal bool tschchartinfodefaultcombinelayers;

		internal float tschchartinfodefaultgridbackgroundopacity;

		internal float tschchartinfodefaultinterbargap;

		internal float tschchartinfodefaultintersetgap;

		internal bool tschchartinfodefaultshowborder;

		internal int tschchartinfodefaulttitleparagraphstyleindex;

		internal int tschchartinfodefaultdatasetnameparagraphstyleindex;

		internal bool tschchartinfodefaultskiphiddendata;

		internal ChartStyleArchive()
		{
		}

		/// <summary>
		/// Fields absent from the message keep their C# defaults (0, 0f, false), because the
		/// constructor sets nothing.
		/// </summary>
		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			int length = impProtobuf.ReadLength();
			for (;;)
			{
				Aspose.Cells.Protobufs.ProtobufTag protobufTag = impProtobuf.ReadTag();
				switch (protobufTag.FieldIndex)
				{
				// A field index of 0 ends the message; apart from exceptions thrown by the reader,
				// this is the loop's only exit.
				case 0:
					return;
				case 1:
					this.tschchartinfodefault3dchartopacity = impProtobuf.ReadFloat();
					break;
				case 10:
					this.tschchartinfodefaultborderopacity = impProtobuf.ReadFloat();
					break;
				case 13:
					this.tschchartinfodefaultcombinelayers = impProtobuf.ReadBool();
					break;
				case 15:
					this.tschchartinfodefaultgridbackgroundopacity = impProtobuf.ReadFloat();
					break;
				case 16:
					this.tschchartinfodefaultinterbargap = impProtobuf.ReadFloat();
					break;
				case 17:
					this.tschchartinfodefaultintersetgap = impProtobuf.ReadFloat();
					break;
				case 18:
					this.tschchartinfodefaultshowborder = impProtobuf.ReadBool();
					break;
				case 20:
					this.tschchartinfodefaulttitleparagraphstyleindex = impProtobuf.ReadInt32();
					break;
				case 21:
					this.tschchartinfodefaultdatasetnameparagraphstyleindex = impProtobuf.ReadInt32();
					break;
				case 22:
					this.tschchartinfodefaultskiphiddendata = impProtobuf.ReadBool();
					break;
				// Unknown field numbers are skipped according to their wire type, so the next tag
				// is read from the right position.
				default:
					impProtobuf.SkipField(protobufTag.WireType);
					break;
				}
			}
		}
	}
}
