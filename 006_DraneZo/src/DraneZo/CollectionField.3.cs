/*
 * Describes one field of a collection schema, read once from its dictionary during construction.
 * The constructor seeds defaults, then ReadEntries overwrites each one whose key is present and
 * finally calls ReadSubtype. The private setters are the only writers, so the public properties
 * are read-only snapshots of that single read.
 */
namespace DraneZo
{
    public class CollectionField
    {
        private readonly IObjectDictionary dictionary;
        private FieldValueType fieldType;
        private CollectionFieldSubtype subtype;
        private string name;
        private System.Nullable<int> index;
        private bool visible;
        private bool editable;

        /// <summary>
        /// Name and Visible are set before ReadEntries so that an absent key leaves an empty name
        /// and a visible field; Editable stays false and Index stays null.
        /// </summary>
        internal CollectionField(IObjectDictionary dictionary)
        {
            this.dictionary = dictionary;
            this.SetName(string.Empty);
            this.SetVisible(true);
            this.ReadEntries();
        }

        public FieldValueType FiledType => this.fieldType;

        private void SetFieldType(FieldValueType value)
        {
            this.fieldType = value;
        }

        public CollectionFieldSubtype Subtype => this.subtype;

        private void SetSubtype(CollectionFieldSubtype value)
        {
            this.subtype = value;
        }

        public string Name => this.name;

        private void SetName(string value)
        {
            this.name = value;
        }

        public System.Nullable<int> Index => this.index;

        private void SetIndex(System.Nullable<int> value)
        {
            this.index = value;
        }

        public bool Visible => this.visible;

        private void SetVisible(bool value)
        {
            this.visible = value;
        }

        public bool Editable => this.editable;

        private void SetEditable(bool value)
        {
            this.editable = value;
        }

        /// <summary>
        /// Each entry is read only when the guard call __n3b2ca6e350c2d64c9ff84e18 passes for its
        /// key, so a missing key keeps the constructor default instead of failing on lookup.
        /// </summary>
        private void ReadEntries()
        {
            if (this.dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499532291)))
            {

                this.SetName(this.dictionary[StringTable2.GetString2(-1499532291)].__nf95180edae33bb2079deae91().__ndd3d39d7bac51fb7c39126f4());
            }
            if (this.dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499532299)))
            {

                this.SetIndex(new System.Nullable<int>(this.dictionary[StringTable2.GetString2(-1499532299)].__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd()));
            }
            if (this.dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499532403)))
            {

                this.SetVisible(this.dictionary[StringTable2.GetString2(-1499532403)].GetMeta().__n9cab0507b7cbfa02de89d429());
            }
            if (this.dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499532227)))
            {

                this.SetEditable(this.dictionary[StringTable2.GetString2(-1499532227)].GetMeta().__n9cab0507b7cbfa02de89d429());
            }
            this.ReadSubtype();
        }

        /// <summary>
        /// The subtype and field type are set together only when the entry exists and IsLocked is
        /// true; FieldType is then derived from the subtype through ahgm. Otherwise Subtype becomes
        /// None and the field type keeps its default value.
        /// </summary>
        private void ReadSubtype()
        {
            if (this.dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499769950)) && this.dictionary[StringTable2.GetString2(-1499769950)].IsLocked())
            {

                this.SetSubtype(SubtypeConverter.ahgl(this.dictionary[StringTable2.GetString2(-1499769950)].GetChildren2()));

                this.SetFieldType(SubtypeConverter.ahgm(this.Subtype));
            }
            else
            {
                this.SetSubtype(CollectionFieldSubtype.None);
            }
        }
    }
}
