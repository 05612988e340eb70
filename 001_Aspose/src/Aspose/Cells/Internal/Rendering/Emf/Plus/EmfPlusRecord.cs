namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	internal abstract class EmfPlusRecord
	{
		public abstract int getId();
		public abstract int size();
		/// <summary> Write record data.<p/>
		/// 
		/// </summary>
		/// <param name="boos">        EMF output stream
		/// </param>
		/// <returns> the number of bytes written to stream
		/// 
		/// </returns>
		public abstract int writeData(ByteOrderOutputStream boos);

		/// <summary>
		/// Returns the same instance by default. EmfPlusTransformSet overrides this so it does not
		/// share its matrix.
		/// </summary>
		public virtual EmfPlusRecord deriveForDC()
		{
			return this;
		}
	}
}
