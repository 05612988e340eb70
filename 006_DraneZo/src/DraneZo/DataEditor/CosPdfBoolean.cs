namespace DraneZo.DataEditor
{
    /// <summary>
    /// Defines Pdf boolean primitive
    /// </summary>
    public sealed class CosPdfBoolean : CosPdfPrimitive
	{
		/// <summary>
		/// The value is fixed at construction and never changes.
		/// </summary>
		private readonly bool _value;

		/// <summary>
		/// Initializes a new instance with the specified value.
		/// </summary>
		/// <param name="value">The boolean value.</param>
		public CosPdfBoolean(bool value)
		{
			_value = value;
		}

		/// <summary>
		/// bool value
		/// </summary>
		public bool Value => _value;

		/// <inheritdoc />
        public override CosPdfBoolean ToCosPdfBoolean() => this;

        /// <inheritdoc />
        public override string ToString() => _value.ToString();
        
        /// <inheritdoc />
        public override int GetHashCode() => _value.GetHashCode();

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Equality holds only against another CosPdfBoolean with the same value, which keeps
            // it consistent with GetHashCode.
            var rhs = obj as CosPdfBoolean;

            if (rhs == null)
                return false;

            return _value == rhs._value;
        }

        internal override IStreamObject ToCosObject(DocumentContext context)
        {
	        // Each call returns a new PdfBoolean, and context is not used.
	        return new PdfBoolean(_value);
        }
	}
}
