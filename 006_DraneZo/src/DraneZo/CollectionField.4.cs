/*
 * Describes one field of a collection schema by reading its settings from a named-node collection
 * once, inside the constructor. The constructor sets defaults first, then Parse overwrites name,
 * sort order, visibility and editability only for the entries that are present, and ParseSubtype
 * derives both the subtype and the value type. After construction every value is read-only through
 * the public properties.
 */
namespace DraneZo
{
    using System;
    using System.Runtime.CompilerServices;

    public class CollectionField
    {
        // Fields
        private string name;
        private FieldValueType fieldType;
        private CollectionFieldSubtype subtype;
        /// <summary>
        /// Stays null unless Parse finds its entry.
        /// </summary>
        private int? sortOrder;
        private bool visible;
        private bool editable;
        private readonly INamedNodeCollection dictionary;

        // Methods
        internal CollectionField(INamedNodeCollection p0)
        {
            this.dictionary = p0;
            // These defaults must come before Parse, which overwrites them; editable is not set
            // here and so stays false unless its entry exists.
            this.SetName(string.Empty);
            this.SetVisible(true);
            this.Parse();
        }

        private void SetSortOrder(int? p0)
        {
            this.sortOrder = p0;
        }

        private void SetVisible(bool p0)
        {
            this.visible = p0;
        }

        private void SetEditable(bool p0)
        {
            this.editable = p0;
        }

        private void Parse()
        {
            if (this.dictionary.Contains(StringTable.bcuv(516134120)))
            {
                this.SetName(this.dictionary[StringTable.bcuv(516134120)].__n7601832ecaa4c57ffc60a7ae().__n7e005f540cdd88b8d55cbf43());
            }
            if (this.dictionary.Contains(StringTable.bcuv(516134128)))
            {
                // The entry's integer is wrapped in a nullable so a present entry is told apart
                // from the null default.
                this.SetSortOrder(new int?(this.dictionary[StringTable.bcuv(516134128)].__ne0ed6a0e31708bedd3f22f73().__n0e639b05a4c87805590b72a7()));
            }
            if (this.dictionary.Contains(StringTable.bcuv(516134104)))
            {
                this.SetVisible(this.dictionary[StringTable.bcuv(516134104)].GetRoot().Value());
            }
            if (this.dictionary.Contains(StringTable.bcuv(516134056)))
            {
                this.SetEditable(this.dictionary[StringTable.bcuv(516134056)].GetRoot().Value());
            }
            this.ParseSubtype();
        }

        private void ParseSubtype()
        {
            // Both checks must hold: an entry whose IsHidden() is false is treated the same as no
            // entry.
            if (this.dictionary.Contains(StringTable.bcuv(516305811)) && this.dictionary[StringTable.bcuv(516305811)].IsHidden())
            {
                this.SetSubtype(SubtypeConverter.axwl(this.dictionary[StringTable.bcuv(516305811)].GetNamedItem()));
                // The value type is derived from the subtype just stored, so this order matters.
                this.SetFieldType(SubtypeConverter.axwm(this.Subtype));
                return;
            }
            // In this branch fieldType is not assigned and keeps its default enum value.
            this.SetSubtype(CollectionFieldSubtype.None);
        }

        private void SetSubtype(CollectionFieldSubtype p0)
        {
            this.subtype = p0;
        }

        private void SetFieldType(FieldValueType p0)
        {
            this.fieldType = p0;
        }

        private void SetName(string p0)
        {
            this.name = p0;
        }

        // Properties
        public string FieldName
        {
            get
            {
                return this.name;
            }
        }

        public int? SortOrder
        {
            get
            {
                return this.sortOrder;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.visible;
            }
        }

        public bool IsEditable
        {
            get
            {
                return this.editable;
            }
        }

        public FieldValueType FiledType
        {
            get
            {
                return this.fieldType;
            }
        }

        public CollectionFieldSubtype Subtype
        {
            get
            {
                return this.subtype;
            }
        }
    }
}
