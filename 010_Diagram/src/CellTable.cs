/*
 * Holds count full ValuePairs read from an EndianReader, followed by total minus count short
 * offsets. GetCell returns stored pairs as they are and builds later indices from the last pair's
 * First plus an offset.
 */
using Aspose.Diagram;

sealed class CellTable{

	internal readonly ValuePair[] cells;
	internal readonly short[] cellOffsets;
	
	internal CellTable(EndianReader reader, int count, int total){
		if (count < 0 || total < count){
			throw new System.IO.InvalidDataException();
		}
		cells = new ValuePair[count];
		for (int i = 0; i < cells.Length; i++){
			cells[i] = new ValuePair(reader);
		}

		// For example, count 3 and total 5 gives 2 offsets.
		int num = total - count;
		cellOffsets = new short[num];
		for (int j = 0; j < cellOffsets.Length; j++){
			cellOffsets[j] = reader.ReadShort();
		}
	}
	
	internal ValuePair GetCell(int index){
		if (index < 0){
			throw new System.ArgumentOutOfRangeException("index");
		}
		if (index < cells.Length){
			return cells[index];
		}
		if (cells.Length == 0 || index - cells.Length >= cellOffsets.Length){
			throw new System.ArgumentOutOfRangeException("index");
		}
		// With 3 cells, index 4 uses cellOffsets[1] with cells[2].First.
		ValuePair last = cells[cells.Length - 1];
		short offset = cellOffsets[index - cells.Length];
		return new ValuePair(last.First, offset);
	}
}
