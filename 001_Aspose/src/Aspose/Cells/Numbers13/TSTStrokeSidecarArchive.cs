/*
 * Applies a table's cell border strokes to its worksheet. The internal Read resolves the sidecar
 * message by reference and collects four lists of stroke layer references: left, right, top and
 * bottom. It then reads each layer in the order top, bottom, left, right. Each layer gives an
 * origin (the row or column it lies on) and a run array, and each run gives a start, a length and
 * a stroke. SetCellBorder turns each run into a one-row or one-column Range with an outline
 * border, and a message that cannot be resolved raises a corrupted file CellsException.
 */
using System.Collections.Generic;
using Aspose.Cells.Protobufs;
using System.Drawing;

namespace Aspose.Cells.Numbers13
{
    /**
	Protobuf message: TST.StrokeSidecarArchive
	*/
    internal class TSTStrokeSidecarArchive
    {
        internal List<TSPReference> left_column_stroke_layers;
        internal List<TSPReference> right_column_stroke_layers;
        internal List<TSPReference> top_row_stroke_layers;
        internal List<TSPReference> bottom_row_stroke_layers;
        Numbers13Data numbersData;
        TSTTableModelArchive tableModelArchive;
        internal TSTStrokeSidecarArchive(TSTTableModelArchive tableModelArchive)
        {
            this.tableModelArchive = tableModelArchive;
            this.numbersData = tableModelArchive.numbersData;
            left_column_stroke_layers = new List<TSPReference>();
            right_column_stroke_layers = new List<TSPReference>();
            top_row_stroke_layers = new List<TSPReference>();
            bottom_row_stroke_layers = new List<TSPReference>();
        }
        internal void Read(TSPReference reference, TspComponentInfo componentInfo)
        {
            // A null result from CreateProtobuf is treated as a corrupted file.
            ImpProtobuf impProtobuf = numbersData.CreateProtobuf(reference.identifier,
                NumbersMessageType.TSTStrokeSidecarArchive, componentInfo, true);
            if (impProtobuf == null)
            {
                throw new CellsException(ExceptionType.IO, "Corrupted file.");
            }
            // Read from numbersData right after CreateProtobuf, so it reflects whatever state that
            // call left. Each layer is then resolved with it.
            TspComponentInfo curComponentInfo = numbersData._curComponentInfo;
            // The four lists must be filled before the layer loops below run.
            Read(impProtobuf);
            ReadSTStrokeLayerArchives(BorderType.TopBorder, this.top_row_stroke_layers, curComponentInfo);
            ReadSTStrokeLayerArchives(BorderType.BottomBorder, this.bottom_row_stroke_layers, curComponentInfo);
            ReadSTStrokeLayerArchives(BorderType.LeftBorder, this.left_column_stroke_layers, curComponentInfo);
            ReadSTStrokeLayerArchives(BorderType.RightBorder, this.right_column_stroke_layers, curComponentInfo);
        }

        /**
		Protobuf message: TST.StrokeSidecarArchive
		*/
        private void Read(ImpProtobuf impProtobuf)
        {
            // No length prefix is read here. The stream from CreateProtobuf is read from its start
            // until a tag with field index 0.
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;
                    // TSP.Reference left_column_stroke_layers = 4[default = nil];
                    case 4: this.left_column_stroke_layers.Add(TSPReference.Read(impProtobuf)); break;

                    // TSP.Reference right_column_stroke_layers = 5[default = nil];
                    case 5: this.right_column_stroke_layers.Add(TSPReference.Read(impProtobuf)); break;

                    // TSP.Reference top_row_stroke_layers = 6[default = nil];
                    case 6: this.top_row_stroke_layers.Add(TSPReference.Read(impProtobuf)); break;

                    // TSP.Reference bottom_row_stroke_layers = 7[default = nil];
                    case 7: this.bottom_row_stroke_layers.Add(TSPReference.Read(impProtobuf)); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
        private void ReadSTStrokeLayerArchives(BorderType type, List<TSPReference> references, 
            TspComponentInfo componentInfo)
        {
            foreach (TSPReference item in references)
            {
                ReadSTStrokeLayerArchive(type, item, componentInfo);
            }
        }
        private void ReadSTStrokeLayerArchive(BorderType type, TSPReference reference, 
            TspComponentInfo componentInfo)
        {
            ImpProtobuf impProtobuf = numbersData.CreateProtobuf(reference.identifier, 
                NumbersMessageType.TSTStrokeLayerArchive,componentInfo, true);
            if (impProtobuf == null)
            {
                throw new CellsException(ExceptionType.IO, "Corrupted file.");
            }
            TspComponentInfo curComponentInfo = numbersData._curComponentInfo;
            // origin is the layer's row or column index. Runs read before field 1 use 0, so the
            // index must come first on the wire to take effect.
            int origin = 0;
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // int32 origin = 1[default = 0];
                    case 1: origin = impProtobuf.ReadInt32(); break;

                    // repeated STStrokeRun run_array = 2[packed = false];
                    case 2: ReadStrokeRunArchive(impProtobuf, type, origin); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
        private void ReadStrokeRunArchive(ImpProtobuf impProtobuf, BorderType type, int row_column_index)
        {
            // A run with no stroke is still read, and SetCellBorder then ignores it.
            int origin = 0;
            int length = 0;
            TSDStrokeArchive stroke = null;
            int strokelen = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        // The border is set only when the run ends, after origin, length and
                        // stroke have all been seen, in whatever order they arrived.
                        SetCellBorder(type, row_column_index, origin, length, stroke);
                        return;

                        // int32 origin = 1[default = 0];
                    case 1: origin = impProtobuf.ReadInt32(); break;

                        // int32 length = 2[default = 0];
                    case 2: length = impProtobuf.ReadInt32(); break;

                        // TSD.StrokeArchive stroke = 3;
                    case 3:
                        stroke = TSDStrokeArchive.Read(impProtobuf);
                        break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        private void SetCellBorder(BorderType type, int row_column_index, int origin, int len, TSDStrokeArchive stroke)
        {
            if (stroke == null)
            {
                return;
            }
            CellBorderType border = stroke.ToCellBorder();
            // A stroke that maps to CellBorderType.None changes nothing.
            if (border == CellBorderType.None)
                return;
            Cells cells = tableModelArchive.sheet.Cells;
            Range range = null;
            switch (type)
            {
                case BorderType.TopBorder:
                case BorderType.BottomBorder:
                    // Both branches shift the row axis by one when the table name is enabled. Here
                    // the layer index is the row; in the vertical branch below, the run origin is
                    // the row.
                    if (tableModelArchive.table_name_enabled)
                    {
                        row_column_index++;
                    }
                    // Horizontal run: one row and len columns starting at column origin. For
                    // example, a top layer at 2 with run origin 3, length 4 and a table name gives
                    // row 3, columns 3 to 6.
                    range = new Range(row_column_index, origin, 1, len, cells);
                    break;

                case BorderType.LeftBorder:
                case BorderType.RightBorder:
                    if (tableModelArchive.table_name_enabled)
                    {
                        origin++;
                    }
                    // Vertical run: len rows starting at row origin, in one column at the layer
                    // index. For example, a left layer at 1 with run origin 0, length 5 and a
                    // table name gives rows 1 to 5 of column 1.
                    range = new Range(origin, row_column_index, len, 1, cells);
                    break;
            }
            if (null !=range)
            {
                // The same BorderType chooses which outer edge of the range gets the stroke's
                // style and colour.
                range.SetOutlineBorder(type, border, stroke.Color);
            }
        }
    }
}
