namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// <see cref="MetafileEmfRecordType.EmfGradientFill"/> record.
	/// </summary>
	/// <remarks>
	/// All detailed information see c EMF Spec:(2.3.7.24)
	/// </remarks>	
	internal class GradientRectangle : Gradient
	{
		private long upperLeft;
		private long lowerRight;
		private MetafileRenderer mRenderer;
		
		/// <summary>
		/// Consumes eight bytes, the two unsigned 32-bit vertex indexes. These are held as long so
		/// every uint value fits.
		/// </summary>
		internal GradientRectangle(MetafileEmfRecordReader reader, MetafileRenderer renderer)
		{
			upperLeft = reader.ReadUInt32();
			lowerRight = reader.ReadUInt32();
			mRenderer = renderer;
		}

		internal override void Play(TriVertex[] array)
		{
			return;
		}
	}
}
