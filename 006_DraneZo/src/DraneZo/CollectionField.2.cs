namespace DraneZo
{
    /// <summary>
    /// Return the collection field description
    /// </summary>
    public class CollectionField
    {
        private readonly INamedObjectCollection fieldDictionary;
        /// <summary>
        /// The type of the field - Text, Number, Date, Date/Time
        /// </summary>
        private FieldValueType fieldType;
        /// <summary>
        /// Field subtype
        /// </summary>
        private CollectionFieldSubtype subtype;
        /// <summary>
        /// Name of the field
        /// </summary>
        private string name;
        /// <summary>
        /// Position of the sort order of the field
        /// </summary>
        private int? order;
        /// <summary>
        /// Indicates whether the field is visible in the user interface or not
        /// </summary>
        private bool visible;
        /// <summary>
        /// Indicates whether the field is editable in the use interface
        /// </summary>
        private bool editable;

        internal CollectionField(INamedObjectCollection containerDictionary)
        {
            this.fieldDictionary = containerDictionary;
            // These defaults are set before ReadFields, so missing entries leave the name empty,
            // visible true, editable false and order null.
            this.SetName(string.Empty);
            this.SetVisible(true);
            this.ReadFields();
        }
        /// <summary>
        /// Gets the type of the field - Text, Number, Date, Date/Time.
        /// </summary>
        /// <value>The type of the field.</value>
        public FieldValueType FiledType
        {
            get { return this.fieldType; }
        }

        private void SetFieldType(FieldValueType fieldValueType)
        {
            this.fieldType = fieldValueType;
        }

        /// <summary>
        /// Gets the subtype.
        /// </summary>
        /// <value>The subtype.</value>
        public CollectionFieldSubtype Subtype
        {
            get { return this.subtype; }
        }

        private void SetSubtype(CollectionFieldSubtype subtype)
        {
            this.subtype = subtype;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.name; }
        }

        private void SetName(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Gets the order.
        /// </summary>
        /// <value>The order.</value>
        public System.Nullable<int> Order
        {
            get { return this.order; }
        }

        private void SetOrder(int? order)
        {
            this.order = order;
        }

        /// <summary>
        /// Gets a value indicating whether the field is visible.
        /// </summary>
        /// <value><c>true</c> if the field is visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            get { return this.visible; }
        }

        private void SetVisible(bool visible)
        {
            this.visible = visible;
        }

        /// <summary>
        /// Gets a value indicating whether the field is editable.
        /// </summary>
        /// <value><c>true</c> if the field is editable; otherwise, <c>false</c>.</value>
        public bool Editable
        {
            get { return this.editable; }
        }

        private void SetEditable(bool editable)
        {
            this.editable = editable;
        }

        private void ReadFields()
        {
            if (fieldDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936799018)))
            {
                this.SetName(fieldDictionary[ResourceStrings.ezih(936799018)].GetAction().GetSuffix());
            }

            // Read explicit field value in order and cast it to integer
            if (fieldDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936799010)))
            {
                // Order stays null rather than 0 when the entry is absent, so callers can tell an
                // unset order from position zero.
                this.SetOrder(new int?(fieldDictionary[ResourceStrings.ezih(936799010)].GetSource().__n243c4621dbfc33dd2dddbdc9()));
            }

            // Get visible boolean property
            if (fieldDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936799450)))
            {
                // Overwrites the default of true only when the entry is present.
                this.SetVisible(fieldDictionary[ResourceStrings.ezih(936799450)].GetRect().GetTag());
            }

            // Get editable boolean property
            if (fieldDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936799082)))
            {
                // Editable stays false unless this entry is present.
                this.SetEditable(fieldDictionary[ResourceStrings.ezih(936799082)].GetRect().GetTag());
            }

            ReadSubtype();
        }

        private void ReadSubtype()
        {
            // Both conditions must hold. Otherwise the subtype becomes None and fieldType keeps
            // the default value of FieldValueType.
            if (fieldDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936627509)) && fieldDictionary[ResourceStrings.ezih(936627509)].IsDirty())
            {
                this.SetSubtype(CollectionFieldHelper.dthd(this.fieldDictionary[ResourceStrings.ezih(936627509)].GetAttributes()));
                // The field type is derived from the subtype, so it must be set after SetSubtype.
                this.SetFieldType(CollectionFieldHelper.dthe(this.Subtype));
            }
            else
            {
                // Set default subtype if value is not appropriate
                this.SetSubtype(CollectionFieldSubtype.None);
            }
        }
    }
}
