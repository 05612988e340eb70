/*
 * Turns one collection field definition dictionary into read-only typed values: name, order,
 * visibility, editability, subtype and value type. All parsing happens once, in the constructor,
 * and the private setters are never called after that. Defaults are set first, and ParceMappings
 * then overwrites only the entries present in the dictionary. ParceSubtypeType runs last, and the
 * field type is derived from the subtype it resolves.
 */
using System;

namespace DraneZo
{
    /// <summary>
    /// Collection field definition class.
    /// </summary>
    public class CollectionField
    {
        private readonly IPropertyDictionary _pDictionary;
        private FieldValueType _fieldType;
        private CollectionFieldSubtype _subtype;
        private string _name;
        /// <summary>
        /// Null means the dictionary has no order entry.
        /// </summary>
        private int? _order;
        private bool _visible;
        /// <summary>
        /// Stays false unless the dictionary supplies an editable entry.
        /// </summary>
        private bool _editable;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fieldDictionary">Collection element.</param>
        internal CollectionField(IPropertyDictionary fieldDictionary)
        {
            this._pDictionary = fieldDictionary;
            // The defaults must be set before ParceMappings, because it writes only the keys it
            // finds. So a dictionary with no entries yields an empty name, visible true, null
            // order and editable false.
            this.SetName(String.Empty);
            this.SetVisible(true);
            this.ParceMappings();
        }

        /// <summary>
        /// Gets Filed type.
        /// </summary>
        public FieldValueType FiledType
        {
            get { return this._fieldType; }
        }

        private void SetFieldType(FieldValueType filedType)
        {
            this._fieldType = filedType;
        }

        /// <summary>
        /// Gets Collection Field Subtype.
        /// </summary>
        public CollectionFieldSubtype Subtype
        {
            get { return this._subtype; }
        }

        private void SetSubtype(CollectionFieldSubtype subtype)
        {
            this._subtype = subtype;
        }

        /// <summary>
        /// Gets the field name.
        /// </summary>
        public string Name
        {
            get { return this._name; }
        }

        private void SetName(string name)
        {
            this._name = name;
        }

        /// <summary>
        /// Gets field order value.
        /// </summary>
        public int? Order
        {
            get { return this._order; }
        }

        private void SetOrder(int? order)
        {
            this._order = order;
        }

        /// <summary>
        /// Gets a value indicating whether field is visible.
        /// </summary>
        public bool Visible
        {
            get { return this._visible; }
        }

        private void SetVisible(bool visible)
        {
            this._visible = visible;
        }

        /// <summary>
        /// Gets a value indicating whether field is editable.
        /// </summary>
        public bool Editable
        {
            get { return this._editable; }
        }

        private void SetEditable(bool editable)
        {
            this._editable = editable;
        }

        private void ParceMappings()
        {
            if (this._pDictionary.ContainsKey(StringTable2.GetString2(2122171135)))
            {
                this.SetName(
                    this._pDictionary[StringTable2.GetString2(2122171135)]
                        .GetPrefix()
                        .GetBaseUri2());
            }

            if (this._pDictionary.ContainsKey(StringTable2.GetString2(2122171111)))
            {
                // The order entry is read as an integer, so a missing entry leaves Order null
                // rather than zero.
                this.SetOrder(this._pDictionary[StringTable2.GetString2(2122171111)].GetBaseUri().ToInt());
            }

            if (this._pDictionary.ContainsKey(StringTable2.GetString2(2122171087)))
            {
                // The visible entry overrides the true default only when present.
                this.SetVisible(this._pDictionary[StringTable2.GetString2(2122171087)].GetBoolean().GetValue());
            }

            if (this._pDictionary.ContainsKey(StringTable2.GetString2(2122171071)))
            {
                this.SetEditable(this._pDictionary[StringTable2.GetString2(2122171071)].GetBoolean().GetValue());
            }

            ParceSubtypeType();
        }

        private void ParceSubtypeType()
        {
            // A subtype is parsed only when its key exists and the node is inline. Otherwise
            // Subtype is None and the field type keeps its default value.
            if (this._pDictionary.ContainsKey(StringTable2.GetString2(2121822884)) &&
                this._pDictionary[StringTable2.GetString2(2121822884)].IsInline())
            {
                SetSubtype(SubtypeConverter.ParceSubtype(
                    this._pDictionary[StringTable2.GetString2(2121822884)].GetAttributes()));
                // The field type is computed from Subtype, so SetSubtype must run first.
                SetFieldType(SubtypeConverter.AsValue(this.Subtype));
            }
            else
            {
                SetSubtype(CollectionFieldSubtype.None);
            }
        }
    }
}
