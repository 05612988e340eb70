namespace DraneZo.DataEditor
{
	/// <summary>
	///   Base class for all PDF primitive element. It's the building block of PDF dictionary.
	///     </summary>
	public abstract class CosPdfPrimitive : ICosPdfPrimitive
	{
		/// <summary>
		/// Being internal and abstract, this keeps classes outside this assembly from deriving,
		/// which Add's cast relies on.
		/// </summary>
		internal abstract IDocumentObject ToNativeObject(INodeBase infrastructure);

		/// <summary> 
		///   Converts the value to the equivalent <see cref="T:DraneZo.DataEditor.CosPdfNumber" />.
		///     </summary>
		/// <returns> A <see cref="T:DraneZo.DataEditor.CosPdfNumber" /> object with a value equal to the value of the current instance.</returns>
		public virtual CosPdfNumber ToCosPdfNumber()
		{
			// The To* methods work as checked downcasts: each subclass overrides only its own, so
			// null means the value is of another kind.
			return null;
		}

		/// <summary> 
		///   Converts the value to the equivalent <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		///     </summary>
		/// <returns> A <see cref="T:DraneZo.DataEditor.CosPdfName" /> object with a value equal to the value of the current instance.</returns>
		public virtual CosPdfName ToCosPdfName()
		{
			return null;
		}

		/// <summary> 
		///   Converts the value to the equivalent <see cref="T:DraneZo.DataEditor.CosPdfString" />.
		///     </summary>
		/// <returns> A <see cref="T:DraneZo.DataEditor.CosPdfString" /> object with a value equal to the value of the current instance.</returns>
		public virtual CosPdfString ToCosPdfString()
		{
			return null;
		}

		/// <summary> 
		///   Converts the value to the equivalent <see cref="T:DraneZo.DataEditor.CosPdfBoolean" />.
		///     </summary>
		/// <returns> A <see cref="T:DraneZo.DataEditor.CosPdfBoolean" /> object with a value equal to the value of the current instance.</returns>
		public virtual CosPdfBoolean ToCosPdfBoolean()
		{
			return null;
		}

		/// <summary> 
		///   Converts the value to the equivalent <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		///     </summary>
		/// <returns> A <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> object with a value equal to the value of the current instance.</returns>
		public virtual CosPdfDictionary ToCosPdfDictionary()
		{
			return null;
		}
	}
}
