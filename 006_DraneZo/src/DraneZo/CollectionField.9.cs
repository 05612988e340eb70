namespace DraneZo
{
    /// <summary>
    /// Represents the schema dictionary within the collection dictionary
    /// <see cref="https://help.adobe.com/en_US/acrobat/pdf/Portfolio_PDF_IN010.pdf"/>
    /// </summary>
    public class CollectionField
    {
        private readonly IPdfDictionary dictionary;
        private FieldValueType fieldValueType;
        private CollectionFieldSubtype subType;

        private string name;
        private int? order;
        private bool visible;
        private bool editable;

        internal CollectionField(IPdfDictionary rawDictionary)
        {
            dictionary = rawDictionary;
            // The defaults are set before reading the dictionary: empty name, visible true,
            // editable false and order null. Only entries that are present override them.
            SetName(string.Empty);
            SetVisible(true);
            FillFieldValues();
        }


        /// <summary>
        /// Returns filed type of the collection field
        /// </summary>
        /// <value>
        /// The type of the filed.
        /// </value>
        public FieldValueType FiledType => fieldValueType;
        private void SetFiledType(FieldValueType value) { fieldValueType = value; }

        /// <summary>
        /// Gets the subtype.
        /// </summary>
        /// <value>
        /// The subtype.
        /// </value>
        public CollectionFieldSubtype Subtype => subType;
        private void SetSubtype(CollectionFieldSubtype value) { subType = value; }

        /// <summary>
        /// Gets the name of the collection field
        /// </summary>
        public string Name => name;
        private void SetName(string value) { name = value; }

        /// <summary>
        /// Gets the display order of this collection field
        /// </summary>
        public int? Order => order;
        private void SetOrder(int? value) { order = value; }

        /// <summary>
        /// Gets whether this collection field is visible in a user interface. Default value is true
        /// </summary>
        public bool Visible => visible;
        private void SetVisible(bool value) { visible = value; }

        /// <summary>
        /// Gets whether this collection field is editable in a user interface. Default value is false
        /// </summary>
        public bool Editable => editable;
        private void SetEditable(bool value) { editable = value; }


        private void FillFieldValues()
        {
            if (dictionary.ContainsKey(ResourceStrings.GetText(-924710755)))
            {
                SetName(dictionary[ResourceStrings.GetText(-924710755)].GetAnnotations().GetText());
            }

            if (dictionary.ContainsKey(ResourceStrings.GetText(-924710763)))
            {
                // Order stays null when the entry is missing, which keeps "no order" distinct from
                // an order of 0.
                SetOrder(dictionary[ResourceStrings.GetText(-924710763)].GetSize().GetIntValue());
            }

            if (dictionary.ContainsKey(ResourceStrings.GetText(-924710707)))
            {
                SetVisible(dictionary[ResourceStrings.GetText(-924710707)].GetBoolean().GetCaption());
            }

            if (dictionary.ContainsKey(ResourceStrings.GetText(-924710819)))
            {
                SetEditable(dictionary[ResourceStrings.GetText(-924710819)].GetBoolean().GetCaption());
            }

            FillFieldType();
        }

        private void FillFieldType()
        {
            // The subtype is read only when the entry exists and IsLandscape() holds for it.
            if (dictionary.ContainsKey(ResourceStrings.GetText(-924351523)) && dictionary[ResourceStrings.GetText(-924351523)].IsLandscape())
            {
                SetSubtype(FieldConverter.ConvertToFieldSubtype(dictionary[ResourceStrings.GetText(-924351523)].GetName()));
                // FiledType is derived from Subtype, so Subtype must be set first.
                SetFiledType(FieldConverter.ConvertToFieldType(Subtype));
            }
            else
            {
                // FiledType is not assigned in this branch and keeps the default FieldValueType
                // value.
                SetSubtype(CollectionFieldSubtype.None);
            }
        }
    }
}
