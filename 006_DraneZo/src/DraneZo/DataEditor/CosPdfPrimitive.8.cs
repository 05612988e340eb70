namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents immutable PDF Base class called Object in the PDF specifications.
	/// </summary>
	public abstract class CosPdfPrimitive : ICosPdfPrimitive
	{
		/// <summary>
		/// These base conversions return null. Each subclass overrides only its own conversion, so
		/// null means the object is not of that kind.
		/// </summary>
		public virtual CosPdfNumber ToCosPdfNumber()
		{
			return null;
		}

		public virtual CosPdfName ToCosPdfName()
		{
			return null;
		}

		public virtual CosPdfString ToCosPdfString()
		{
			return null;
		}

		public virtual CosPdfBoolean ToCosPdfBoolean()
		{
			return null;
		}

		public virtual CosPdfDictionary ToCosPdfDictionary()
		{
			return null;
		}

		/// <summary>Returns reference to an internal object.</summary>
		/// <param name="idGenerator">Document node the object belongs to.</param>
		/// <returns>Internal object.</returns>
		internal abstract IPdfNode ToNativeObject(IDocumentNode idGenerator);
	}
}
