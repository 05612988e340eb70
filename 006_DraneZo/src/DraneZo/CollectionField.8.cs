using System;
using System.Text;

namespace DraneZo
{
	/// <summary>
	/// Represents one field entry in a collection schema.
	/// </summary>
	public class CollectionField
	{
		private readonly IPdfDictionary m_collection_field;
		private FieldValueType m_type;
		private CollectionFieldSubtype m_subtype;

		private string m_name;
		private int? m_order;

		private bool m_visible;
		private bool m_editable;

		internal CollectionField(IPdfDictionary collectionField)
		{
			m_collection_field = collectionField;

			// Defaults used when the dictionary lacks a key: empty name and visible. Editable
			// stays false and Order stays null.
			SetName(string.Empty);
			SetV(true);

			LoadStandardValue();
		}

		/// <summary>
		/// Gets the type of values of this field.
		/// </summary>
		public FieldValueType FiledType { get { return m_type; } }
		private void SetFieldType(FieldValueType value)
		{
			m_type = value;
		}

		/// <summary>
		/// Gets a subtype of the <see cref="CollectionField"/> with <see cref="FiledType"/> equal to <see cref="FieldValueType.String"/>.
		/// This value will be <see cref="CollectionFieldSubtype.None"/> in other cases.
		/// </summary>
		public CollectionFieldSubtype Subtype { get { return m_subtype; } }
		private void SetSubtype(CollectionFieldSubtype value)
		{
			m_subtype = value;
		}

		/// <summary>
		/// Gets the name of the field.
		/// </summary>
		public string Name { get { return m_name; } }
		private void SetName(string value)
		{
			m_name = value;
		}

		/// <summary>
		/// Gets the order in which this members field will appear to the user.
		/// </summary>
		public int? Order { get { return m_order; } }
		private void SetOrder(int? value)
		{
			m_order = value;
		}

		/// <summary>
		/// Gets the value showing this field's visibility to the user.
		/// </summary>
		public bool Visible { get { return m_visible; } }
		private void SetV(bool value)
		{
			m_visible = value;
		}

		/// <summary>
		/// Gets the value showing if this members value is editable.
		/// </summary>
		public bool Editable { get { return m_editable; } }
		private void SetE(bool value)
		{
			m_editable = value;
		}

		private void LoadStandardValue()
		{
			// Each key is optional. An absent key leaves the default set in the constructor.
			if (m_collection_field.ContainsKey(ResourceStrings.GetString(643999187)))
				SetName(m_collection_field[ResourceStrings.GetString(643999187)].ToOptionSet().GetKeyword());

            if (m_collection_field.ContainsKey(ResourceStrings.GetString(643999179)))
				SetOrder(m_collection_field[ResourceStrings.GetString(643999179)].ToNumber().ToInt32());

            if (m_collection_field.ContainsKey(ResourceStrings.GetString(643999203)))
				SetV(m_collection_field[ResourceStrings.GetString(643999203)].ToBoolean().GetValue());

            if (m_collection_field.ContainsKey(ResourceStrings.GetString(643999123)))
				SetE(m_collection_field[ResourceStrings.GetString(643999123)].ToBoolean().GetValue());

			// Runs last because it also sets the field type.
			LoadSubtype();
		}

		private void LoadSubtype()
		{
            // Only a name entry is parsed. Otherwise the subtype is None and FiledType keeps its
            // enum default.
            if (m_collection_field.ContainsKey(ResourceStrings.GetString(644289801)) && m_collection_field[ResourceStrings.GetString(644289801)].IsName())
			{
				SetSubtype(FieldTypeConverter.ParseFieldSubtype(m_collection_field[ResourceStrings.GetString(644289801)].ToName()));
				// The type is derived from the subtype, so the two always agree when a subtype is
				// read.
				SetFieldType(FieldTypeConverter.FieldValueTypeFromSubtype(Subtype));
			}
			else
			{
				SetSubtype(CollectionFieldSubtype.None);
			}
		}
	}
}
