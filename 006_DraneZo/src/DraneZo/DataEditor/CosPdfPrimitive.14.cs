/*
 * Base of the PDF value wrappers. Each To* conversion returns null here, and the matching subclass
 * overrides its own to return itself, so a non-null result identifies the type.
 */
namespace DraneZo.DataEditor
{
	public abstract class CosPdfPrimitive : ICosPdfPrimitive
	{
		/// <summary>
		/// CosPdfDictionary.Add calls this with its owner node to build the engine object it
		/// stores.
		/// </summary>
		internal abstract IDomNode ToNativeObject(IExtendedNode node);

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
	}
}
