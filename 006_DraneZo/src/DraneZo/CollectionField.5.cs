namespace DraneZo
{
	/// <summary>
	/// Represents a portfolio collection field entry.
	/// </summary>
	public class CollectionField
	{
		/// <summary>
		/// The field dictionary.
		/// </summary>
		private readonly IPropertyMap _entry;

        /// <summary>
        /// The field type.
        /// </summary>
        private FieldValueType fieldType;

        /// <summary>
		/// The field subtype.
		/// </summary>
		private CollectionFieldSubtype subtype;

		/// <summary>
		/// The name of field.
		/// </summary>
		private string name;

		/// <summary>
		/// The order number of field.
		/// </summary>
		private int? order;

		/// <summary>
		/// Whether the field is visible.
		/// </summary> 
		private bool visible;

		/// <summary>
		/// Whether the field is editable.
		/// </summary> 
		private bool editable;

        /// <summary>
		/// Collection field constructor
		/// </summary>
		/// <param name="dictionary">Field dictionary</param>
		internal CollectionField(IPropertyMap dictionary)
        {
            // Defaults are set before setupEntries so that a missing N keeps an empty name and a
            // missing V keeps the field visible. Editable has no explicit default and stays false
            // when E is absent.
            _entry = dictionary;
            setName(string.Empty);
            setVisible(true);
            setupEntries();
        }

        /// <summary>
        /// Gets the field type.
        /// </summary>
        public FieldValueType FiledType => fieldType;

		private void setFieldType(FieldValueType type) => fieldType = type;

		/// <summary>
		/// Returns field subtype (not only date field type).
		/// </summary>
		public CollectionFieldSubtype Subtype => subtype;

		private void setSubtype(CollectionFieldSubtype type) => subtype = type;

		/// <summary>
		/// Gets the name of field.
		/// </summary>
		public string Name => name;

		private void setName(string name1) => name = name1;

		/// <summary>
		/// Gets the order number of field.
		/// </summary>
		public int? Order => order;

		private void setOrder(int? order1) => order = order1;

		/// <summary>
		/// Gets a value indicating whether the field should be visible for displaying of enumerating.
		/// </summary>
		public bool IsVisible => visible;

		private void setVisible(bool visible1) => visible = visible1;

		/// <summary>
		/// Gets a value indicating whether the field should be editable.
		/// </summary>
		public bool IsEditable => editable;

		private void setEaitable(bool editable1) => editable = editable1;

		/// <summary>
		/// Sets up properties.
		/// </summary>
		private void setupEntries()
        {
            if (_entry.ContainsKey("N"))
            {
                setName(_entry["N"].ToTextBuffer().GetContent());
            }

            if (_entry.ContainsKey("O"))
            {
                // Order stays null when O is absent, so callers can tell an unordered field from
                // order 0.
                setOrder(new int?(_entry["O"].ToNumber().ToInt32()));
            }

            if (_entry.ContainsKey("V"))
            {
                setVisible(_entry["V"].ToBoolean().GetValue());
            }

            if (_entry.ContainsKey("E"))
            {
                setEaitable(_entry["E"].ToBoolean().GetValue());
            }

            setupSubtype();
        }

        /// <summary>
        /// Setups subtype property. Sets "None" mode by default.
        /// </summary>
        private void setupSubtype()
        {
            // Subtype is read only when it is a name object; any other or missing value gives
            // None, and the field type keeps its default value.
            if (_entry.ContainsKey("Subtype") && _entry["Subtype"].IsName())
            {
                setSubtype(FieldSubtypeParser.Parse(_entry["Subtype"].ToName()));
                // This must follow setSubtype because it reads the Subtype property that was just
                // set.
                setFieldType(FieldSubtypeParser.GetValueType(Subtype));
            }
            else
            {
                setSubtype(CollectionFieldSubtype.None);
            }
        }
    }
}
