namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	/// <summary>
	/// Header-only record, so flags and data size are both 0.
	/// </summary>
	internal class EmfPlusTransformReset:EmfPlusRecord
	{
		public override int getId()
		{
			return 0x402B;
		}

		public override int size()
		{
			return 12;
		}

		public override int writeData(ByteOrderOutputStream boos)
		{
			boos.writeWORD(0x402B);
			boos.writeWORD(0);
			boos.writeDWORD(12);
			boos.writeDWORD(0);

			return 12;
		}
	}
}
