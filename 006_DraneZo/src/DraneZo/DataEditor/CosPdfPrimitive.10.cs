using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Base class to represent different PDF objects (for example, <see cref="T:DraneZo.DataEditor.CosPdfNumber" />, <see cref="T:DraneZo.DataEditor.CosPdfName" />, <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />, etc.), used for working with document structure and content.
	/// This type implements the ICosPdfPrimitive.
	/// </summary>
	public abstract class CosPdfPrimitive : ICosPdfPrimitive
	{
		/// <summary>
		/// Internal and abstract, so no class outside this assembly can derive from
		/// CosPdfPrimitive. CosPdfDictionary.Add casts every value to this type.
		/// </summary>
		internal abstract IPdfObject ToPdfObject(INodeInfo document);

		/// <summary>
		/// Converted model to <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		/// </summary>
		/// <returns>Number if conversion is successful; null otherwise.</returns>
		public virtual CosPdfNumber ToCosPdfNumber()
		{

			// Each To* method returns null here, and each subclass overrides only its own. A null
			// result is therefore the normal answer for a mismatched type, not an error.
			return null;
		}

		/// <summary>
		/// Converted model to <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		/// </summary>
		/// <returns>Name if conversion is successful; null otherwise.</returns>
		public virtual CosPdfName ToCosPdfName()
		{

			return null;
		}

		/// <summary>
		/// Converted model to <see cref="T:DraneZo.DataEditor.CosPdfString" />.
		/// </summary>
		/// <returns>String if conversion is successful; null otherwise.</returns>
		public virtual CosPdfString ToCosPdfString()
		{

			return null;
		}

		/// <summary>
		/// Converted model to <see cref="T:DraneZo.DataEditor.CosPdfBoolean" />.
		/// </summary>
		/// <returns>Boolean if conversion is successful; null otherwise.</returns>
		public virtual CosPdfBoolean ToCosPdfBoolean()
		{

			return null;
		}

		/// <summary>
		/// Converted model to <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		/// <returns>Dictionary if conversion is successful; null otherwise.</returns>
		public virtual CosPdfDictionary ToCosPdfDictionary()
		{

			return null;
		}
	}
}
