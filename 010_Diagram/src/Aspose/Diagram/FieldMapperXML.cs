/*
 * Maps a Field section to and from XML. It covers nine cells plus the IX and Del attributes. Most
 * cells pass straight to the base LoadFunc or SaveFunc. Value and Format are delegated to a fresh
 * ValueMapperXML on the same XmlHelper. Type, Calendar and ObjectKind are split into a formula
 * part and an integer that is cast to or from an enum.
 */
using System;

namespace Aspose.Diagram
{
	internal class FieldMapperXML : UmObjectMapperXML
	{
		/// <summary>
		/// The Field whose cells are mapped; the base class sees only its UmObject.
		/// </summary>
		private Field m_Field;

		public FieldMapperXML(Field field, XmlHelper xmlHelper)
			: base(field.GetUmObject(), xmlHelper)
		{
			m_Field = field;
		}

		protected override void FillKeyFunc()
		{
			// Value and Format are registered like the other cells, but their Load and Save
			// methods hand off to ValueMapperXML instead of LoadFunc.
			GetKeyFuncs().Add("Value", new MapperFunc[] { new MapperFunc(this, "Value"), new MapperFunc(this, "Value") });
			GetKeyFuncs().Add("Format", new MapperFunc[] { new MapperFunc(this, "Format"), new MapperFunc(this, "Format") });
			GetKeyFuncs().Add("EditMode", new MapperFunc[] { new MapperFunc(this, "EditMode"), new MapperFunc(this, "EditMode") });
			GetKeyFuncs().Add("Type", new MapperFunc[] { new MapperFunc(this, "Type"), new MapperFunc(this, "Type") });
			GetKeyFuncs().Add("UICat", new MapperFunc[] { new MapperFunc(this, "UICat"), new MapperFunc(this, "UICat") });
			GetKeyFuncs().Add("UICod", new MapperFunc[] { new MapperFunc(this, "UICod"), new MapperFunc(this, "UICod") });
			GetKeyFuncs().Add("UIFmt", new MapperFunc[] { new MapperFunc(this, "UIFmt"), new MapperFunc(this, "UIFmt") });
			GetKeyFuncs().Add("Calendar", new MapperFunc[] { new MapperFunc(this, "Calendar"), new MapperFunc(this, "Calendar") });
			GetKeyFuncs().Add("ObjectKind", new MapperFunc[] { new MapperFunc(this, "ObjectKind"), new MapperFunc(this, "ObjectKind") });
		}

		protected override void ReadAttributes()
		{
			m_Field.IX = ReadAttributeHelper().ReadAttributeFunc("IX", m_Field.IX);
			m_Field.Del = ReadAttributeHelper().ReadAttributeFunc("Del", m_Field.Del);
		}

		protected override void SaveAttributes()
		{
			SaveAttributeHelper().SaveAttributeFunc("IX", m_Field.IX);
			SaveAttributeHelper().SaveAttributeFunc("Del", m_Field.Del);
		}

		public void LoadValue()
		{
			// Builds a new ValueMapperXML on the shared XmlHelper, so it reads from the helper's
			// current position into m_Field.Value.
			new ValueMapperXML(m_Field.Value, GetXmlHelper()).Load();
		}

		public void LoadEditMode()
		{
			LoadFunc(m_Field.EditMode);
		}

		public void LoadFormat()
		{
			new ValueMapperXML(m_Field.Format, GetXmlHelper()).Load();
		}

		public void LoadType()
		{
			// The Ufe part is loaded first, and then the helper reads an integer that becomes the
			// enum Value. Each of these three enum cells follows the same two steps.
			LoadFunc(m_Field.Type.Ufe);
			// The integer is cast to TypeFieldValue without any range check, so an unlisted number
			// is stored as an unnamed enum value.
			m_Field.Type.Value = (Aspose.Diagram.TypeFieldValue)ReadAttributeHelper().ReadValueInt();
		}

		public void LoadUICat()
		{
			LoadFunc(m_Field.UICat);
		}

		public void LoadUICod()
		{
			LoadFunc(m_Field.UICod);
		}

		public void LoadUIFmt()
		{
			LoadFunc(m_Field.UIFmt);
		}

		public void LoadCalendar()
		{
			LoadFunc(m_Field.Calendar.Ufe);
			m_Field.Calendar.Value = (Aspose.Diagram.CalendarValue)ReadAttributeHelper().ReadValueInt();
		}

		public void LoadObjectKind()
		{
			LoadFunc(m_Field.ObjectKind.Ufe);
			m_Field.ObjectKind.Value = (Aspose.Diagram.ObjectKindValue)ReadAttributeHelper().ReadValueInt();
		}

		public void SaveValue(String element)
		{
			// The element argument is not passed on; ValueMapperXML writes m_Field.Value through
			// the shared helper.
			new ValueMapperXML(m_Field.Value, GetXmlHelper()).Save();
		}

		public void SaveEditMode(String element)
		{
			SaveFunc(element, m_Field.EditMode);
		}

		public void SaveFormat(String element)
		{
			new ValueMapperXML(m_Field.Format, GetXmlHelper()).Save();
		}

		public void SaveType(String element)
		{
			// The enum is written back as its int, next to the Ufe part, mirroring the cast in
			// LoadType.
			SaveFunc(element, m_Field.Type.Ufe, (int)m_Field.Type.Value);
		}

		public void SaveUICat(String element)
		{
			SaveFunc(element, m_Field.UICat);
		}

		public void SaveUICod(String element)
		{
			SaveFunc(element, m_Field.UICod);
		}

		public void SaveUIFmt(String element)
		{
			SaveFunc(element, m_Field.UIFmt);
		}

		public void SaveCalendar(String element)
		{
			// Calendar is saved the same way as Type: the formula part plus the enum converted to
			// an int.
			SaveFunc(element, m_Field.Calendar.Ufe, (int)m_Field.Calendar.Value);
		}

		public void SaveObjectKind(String element)
		{
			SaveFunc(element, m_Field.ObjectKind.Ufe, (int)m_Field.ObjectKind.Value);
		}
	}
}
