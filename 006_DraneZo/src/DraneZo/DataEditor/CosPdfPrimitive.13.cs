namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a PDF primitive.
	/// </summary>
	public abstract class CosPdfPrimitive : ICosPdfPrimitive
	{
		/// <summary>
		/// Each wrapper builds its own internal object. Add passes the owning dictionary's source
		/// here.
		/// </summary>
		internal abstract IPdfObject CreateCosObject(IKeyedSource value);

		/// <summary>
		/// Returns the current CosPdfNumber object.
		/// </summary>
		/// <returns></returns>
		public virtual CosPdfNumber ToCosPdfNumber()
		{
			// The base conversions return null and each subclass overrides only its own, returning
			// itself. Callers test for null to learn the concrete type.
			return null;
		}

		/// <summary>
		/// Returns the current CosPdfName object.
		/// </summary>
		/// <returns></returns>
		public virtual CosPdfName ToCosPdfName()
		{
			return null;
		}

		/// <summary>
		/// Returns the current CosPdfString object.
		/// </summary>
		/// <returns></returns>
		public virtual CosPdfString ToCosPdfString()
		{
			return null;
		}

		/// <summary>
		/// Returns the current CosPdfBoolean object.
		/// </summary>
		/// <returns></returns>
		public virtual CosPdfBoolean ToCosPdfBoolean()
		{
			return null;
		}

		/// <summary>
		/// Returns the current CosPdfDictionary object.
		/// </summary>
		/// <returns></returns>
		public virtual CosPdfDictionary ToCosPdfDictionary()
		{
			return null;
		}
	}
}
