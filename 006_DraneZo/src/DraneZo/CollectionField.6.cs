/*
 * Reads one field description from a schema dictionary into read-only properties. The internal
 * constructor sets defaults and then calls fill, which overwrites each property whose key is
 * present. Values are read only at construction, so later changes to the dictionary are not seen.
 */
namespace DraneZo
{
    public class CollectionField
    {
        #region Fields

        private readonly IMutableDictionary _schemaMap;
        private FieldValueType _type;
        private CollectionFieldSubtype _subType;
        private string _name;
        private int? _order;
        private bool _fieldVisibility;
        private bool _editable;
        #endregion

        #region Constructors

        /// <summary>
        /// Sets the defaults before fill runs: Name is empty, IsVisible is true, IsEditable is
        /// false and Order is null. The call to fill must come after these assignments, or the
        /// defaults would overwrite values read from the map.
        /// </summary>
        internal CollectionField(IMutableDictionary schemaMap)
        {
            _schemaMap = schemaMap;
            this.Name = string.Empty;
            _fieldVisibility = true;
            fill();
        }

        #endregion
        #region public properties

        public FieldValueType FiledType
        {
            get { return _type; }
            private set { _type = value; }
        }

        public CollectionFieldSubtype Subtype
        {
            get { return _subType; }
            private set { _subType = value; }
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public int? Order
        {
            get { return _order; }
            private set { _order = value; }
        }

        public bool IsVisible
        {
            get { return _fieldVisibility; }
            private set { _fieldVisibility = value; }
        }

        public bool IsEditable
        {
            get { return _editable; }
            private set { _editable = value; }
        }

        #endregion

        #region methods
        #region private methods
        /// <summary>
        /// Each of the keys "N", "O", "V" and "E" is optional, and a missing key keeps its
        /// constructor default. For example, a map holding only "N" and "V" yields that name and
        /// visibility, a null Order and IsEditable false.
        /// </summary>
        private void fill()
        {
            if (_schemaMap.ContainsKey("N"))
            {
                this.Name = _schemaMap["N"].GetFilter().GetText();
            }
            if (_schemaMap.ContainsKey("O"))
            {
                this.Order = _schemaMap["O"].GetOptions().GetValue();
            }
            if (_schemaMap.ContainsKey("V"))
            {
                this.IsVisible = _schemaMap["V"].GetCollection().GetValue();
            }
            if (_schemaMap.ContainsKey("E"))
            {
                this.IsEditable = _schemaMap["E"].GetCollection().GetValue();
            }
            getSubType();
        }


        /// <summary>
        /// FiledType is set only when a "Subtype" entry exists and IsLocked returns true; otherwise
        /// Subtype becomes None and FiledType keeps the default FieldValueType. The basic type is
        /// derived from Subtype, so Subtype must be assigned first.
        /// </summary>
        private void getSubType()
        {
            if (_schemaMap.ContainsKey("Subtype") && _schemaMap["Subtype"].IsLocked())
            {
                this.Subtype = SubtypeConverter.GetSubtype(_schemaMap["Subtype"].GetAnnotations());
                this.FiledType = SubtypeConverter.GetBasicSubType(this.Subtype);
            }
            else
            {
                this.Subtype = CollectionFieldSubtype.None;
            }
        }
        #endregion
        #endregion
    }
}
