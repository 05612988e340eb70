/*
 * Loads the field section of a shape from vsdx XML into a FieldCollection. The constructor
 * registers one handler per tag in m_KeysMap, naming each method with nameof. The Field handler
 * selects or creates the current field, and every cell handler writes into that field through
 * m_Field, so a Field element has to be handled before its cells. Plain cells go through
 * LoadAttribute alone, while Value, Format and the three enum cells also read the F attribute
 * directly.
 */
namespace Aspose.Diagram
{
	internal class FieldsMapperVsdx : XmlNodeMapper
	{
		/// <summary>
		/// Collection that new fields are added to; it belongs to the caller and is filled in
		/// place.
		/// </summary>
		private FieldCollection m_Fields = null;
		/// <summary>
		/// Field that the cell handlers write into; it stays null until NewField runs, so every
		/// cell handler needs a Field element handled first.
		/// </summary>
		private Field m_Field = null;

		public FieldsMapperVsdx(XmlNode parentNode, FieldCollection fields, IXmlHelper xmlHelper) : base(parentNode, xmlHelper)
		{
			m_Fields = fields;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// nameof ties each entry to its method, so renaming a handler updates this table at
			// compile time.
			m_KeysMap.Add(VsdxTag.Field, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(NewField)) });
			m_KeysMap.Add(VsdxTag.EditMode, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadEditMode)) });
			m_KeysMap.Add(VsdxTag.Type, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadType)) });
			m_KeysMap.Add(VsdxTag.UICat, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadUICat)) });
			m_KeysMap.Add(VsdxTag.UICod, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadUICod)) });
			m_KeysMap.Add(VsdxTag.UIFmt, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadUIFmt)) });
			m_KeysMap.Add(VsdxTag.Value, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadValue)) });
			m_KeysMap.Add(VsdxTag.Format, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadFormat)) });
			m_KeysMap.Add(VsdxTag.Calendar, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadCalendar)) });
			m_KeysMap.Add(VsdxTag.ObjectKind, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadObjectKind)) });
		}

		public void NewField()
		{
			// A missing Field_IX attribute yields int.MinValue, which is then used as the lookup
			// key like any other index.
			int ix = m_XmlHelper.GetAttribute(VsdxTag.Field_IX, int.MinValue);
			// A field that already has this index is reused, so a repeated element updates that
			// field instead of adding a duplicate.
			if (m_Fields.IsExist(ix))
			{
				m_Field = m_Fields[ix];
			}
			else
			{
				// The new field keeps the current XML node and is added to the collection before
				// its cells are loaded.
				m_Field = new Field(m_CurrentNode);
				m_Field.IX = ix;
				m_Fields.Add(m_Field);
			}
		}

		public void LoadValue()
		{
			LoadAttribute(m_Field.Value.Ufev);
			// The F attribute overrides Val after LoadAttribute has run; when F is absent, Val
			// keeps its old value.
			m_Field.Value.Val = m_XmlHelper.GetAttribute(VsdxTag.F, m_Field.Value.Val);
			// An empty Val falls back to the element's text. SkipUnderline is forced to true for
			// that read and then restored, so the helper's setting is unchanged for later nodes.
			if (m_Field.Value.Val.Length == 0)
			{
				bool skipUnderline = m_XmlHelper.SkipUnderline;
				m_XmlHelper.SkipUnderline = true;
				m_Field.Value.Val = m_XmlHelper.GetNodeValue();
				m_XmlHelper.SkipUnderline = skipUnderline;
			}
		}

		public void LoadEditMode()
		{
			LoadAttribute(m_Field.EditMode);
		}

		public void LoadFormat()
		{
			LoadAttribute(m_Field.Format.Ufev);
			m_Field.Format.Val = m_XmlHelper.GetAttribute(VsdxTag.F, m_Field.Format.Val);
		}

		public void LoadType()
		{
			LoadAttribute(m_Field.Type.Ufe);
			// Type, Calendar and ObjectKind take their integer from the F attribute, not V; a
			// missing F casts int.MinValue to the enum.
			m_Field.Type.Value = (TypeFieldValue)m_XmlHelper.GetAttribute(VsdxTag.F, int.MinValue);
		}

		public void LoadUICat()
		{
			LoadAttribute(m_Field.UICat);
		}

		public void LoadUICod()
		{
			LoadAttribute(m_Field.UICod);
		}

		public void LoadUIFmt()
		{
			LoadAttribute(m_Field.UIFmt);
		}

		public void LoadCalendar()
		{
			LoadAttribute(m_Field.Calendar.Ufe);
			m_Field.Calendar.Value = (CalendarValue)m_XmlHelper.GetAttribute(VsdxTag.F, int.MinValue);
		}

		public void LoadObjectKind()
		{
			LoadAttribute(m_Field.ObjectKind.Ufe);
			m_Field.ObjectKind.Value = (ObjectKindValue)m_XmlHelper.GetAttribute(VsdxTag.F, int.MinValue);
		}
	}
}
