/*
 * Loads a LineTo row from a binary chunk. LoadBinData reads the X and Y unions and their Ufe parts
 * at fixed offsets. LoadExpresions links formulas against the matching LineTo in the master page's
 * geometry, when one exists.
 */
namespace Aspose.Diagram
{
	internal class LineToMapperBin : BinaryMapper
	{
		private LineTo m_LineTo;
		private Geom m_Geom;
		private byte[] m_content;

		public LineToMapperBin(BinaryHelper binaryHelper, Geom geom, LineTo lineTo, Chunk chunk)
			: base(binaryHelper, chunk.Content, lineTo.Node, 20)
		{
			this.m_Geom = geom;
			this.m_LineTo = lineTo;
			this.m_content = chunk.Content;
		}

		protected override void LoadExpresions()
		{
			// Byte 19 of the chunk gives the size passed to both UpdateExpression calls.
			int size = this.m_content[19];
			// The master LineTo is looked up by Geom IX and then by LineTo IX. A null result at
			// either step leaves masterLineTo null.
			Geom geom = (this.GetMasterPage() == null) ? null : this.GetMasterPage().Geoms.GetItem(this.m_Geom.IX);
			LineTo masterLineTo = (geom == null) ? null : geom.CoordinateCol.LineToCol.GetLineTo(this.m_LineTo.IX);

			this.UpdateExpression(this.m_LineTo.X.Ufe, (masterLineTo == null) ? null : masterLineTo.X.Ufe, 0, size, 1);
			this.UpdateExpression(this.m_LineTo.Y.Ufe, (masterLineTo == null) ? null : masterLineTo.Y.Ufe, 1, size, 2);
		}

		protected override void LoadBinData()
		{
			this.LoadX();
			this.LoadY();
		}

		private void LoadX()
		{
			// X takes chunk offsets 0 and 1, and Y takes offsets 9 and 10.
			this.UpdateUnion(this.m_LineTo.X.Ufe, 0);
			this.UpdateUnion(this.m_LineTo.X, 1);
		}

		private void LoadY()
		{
			this.UpdateUnion(this.m_LineTo.Y.Ufe, 9);
			this.UpdateUnion(this.m_LineTo.Y, 10);
		}
	}
}
