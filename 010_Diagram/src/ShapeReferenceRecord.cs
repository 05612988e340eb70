using System;

using System.Text;
using Aspose.Diagram;

internal sealed class ShapeReferenceRecord : RecordBase
{
	private readonly CellFormulaBinder binder;
	private readonly int row;
	private readonly int targetShapeId;

	/// <summary>
	/// Raw data constructor
	/// </summary>
	/// <param name="data"></param>
	/// <param name="offset"> </param>
	/// <param name="sh"> </param>
	/// <param name="row"> </param>
	public ShapeReferenceRecord(byte[] data, int offset, CellFormulaBinder sh, int row) : base(9)
	{
		this.binder = sh;
		this.row = row;
		// Layout: tag byte, four-byte row at offset 1, four-byte target shape id at offset 5, nine
		// bytes in total.
		targetShapeId = BinaryConverter.ReadInt32(data, offset + 5);
	}


	/// <summary>
	/// Default constructor
	/// </summary>
	/// <param name="shapeID"> </param>
	/// <param name="sh"> </param>
	/// <param name="row"> </param>
	public ShapeReferenceRecord(int shapeID, CellFormulaBinder sh, int row) : base(9)
	{
		this.binder = sh;
		this.row = row;
		targetShapeId = shapeID;
	}


	/// <summary>
	/// Format the property dump
	/// </summary>
	/// <param name="options"> </param>
	/// <returns></returns>
	public override String FormatText(params String[] options)
	{
		String shapeID = System.String.Empty;
		ConversionContext shet = binder.GetDocument();
		// The shape id text stays empty when there is no page sheet or the shape is not found.
		if (shet.GetPageSheet() != null)
		{
			Shape shape = shet.GetPageSheet().aest().afqe(targetShapeId);
			if (shape != null)
			{
				shapeID = StringTable.GetString2(-231414072) + shape.ID;
			}
		}
		return System.String.Format(StringTable.GetString2(-231276815), shapeID, binder.GetCellName(row));
	}

	/// <summary>
	/// Returns the record bytes
	/// </summary>
	/// <returns></returns>
	public override byte[] SerializeBytes()
	{
		byte[] retVal = new byte[GetLength()];
		retVal[0] = 0x74;
		
		// BitConverter uses machine byte order, while reading goes through BinaryConverter.
		System.Array.Copy(System.BitConverter.GetBytes(this.row), 0, retVal, 1, 4);

		System.Array.Copy(System.BitConverter.GetBytes(this.targetShapeId), 0, retVal, 5, 4);

		return retVal;
	}

	/// <summary>
	/// Applies the cell value to the given context when it is visible.
	/// </summary>		
	public override void WriteTo(LayoutMetrics2 readContext)
	{
		// Hidden contexts are skipped, so nothing is applied to them.
		if (!readContext.GetIsVisible())
		{
			return;
		}
		
		binder.ApplyCellValue(row, targetShapeId, readContext);
	}
}
