using System;
using System.Globalization;
using Com.Aspose.Core.System;
using Com.Aspose.Diagram.Transformation;
using Aspose.Diagram;
using com.aspose.diagram;
using Aspose.Diagram.Drawing;
namespace Aspose.Diagram
{
	/// <summary>
	///Represents the mapper class of Prop object for .vsdx format.
	/// </summary>
	class PropsMapperVsdx : RowsMapperBase
	{
		private Prop m_Prop;
		private PropCollection m_Props;
		/// <summary>
		///Initializes a new instance of the <see cref="PropsMapperVsdx" /> class.
		/// </summary>
		public PropsMapperVsdx(Node parentNode, PropCollection props, XmlHelperBase xmlHelper) :base(parentNode, xmlHelper)
		{

			m_Props = props;
			FillKeyFunc();
		}

		/// <summary>
		/// Fills the key function.
		/// </summary>
		protected void FillKeyFunc()
		{
			// Row starts a new property, and the other names are cells that fill the property most
			// recently started by Row.
			GetKeyFunc().Add("Row", new SetKey[] { new SetKey(this, "NewProp") });
			GetKeyFunc().Add("Value", new SetKey[] { new SetKey(this, "LoadValue") });
			GetKeyFunc().Add("Prompt", new SetKey[] { new SetKey(this, "LoadPrompt") });
			GetKeyFunc().Add("Label", new SetKey[] { new SetKey(this, "LoadLabel") });
			GetKeyFunc().Add("Format", new SetKey[] { new SetKey(this, "LoadFormat") });
			GetKeyFunc().Add("SortKey", new SetKey[] { new SetKey(this, "LoadSortKey") });
			GetKeyFunc().Add("Type", new SetKey[] { new SetKey(this, "LoadType") });
			GetKeyFunc().Add("Invisible", new SetKey[] { new SetKey(this, "LoadInvisible") });
			GetKeyFunc().Add("Verify", new SetKey[] { new SetKey(this, "LoadVerify") });
			GetKeyFunc().Add("LangID", new SetKey[] { new SetKey(this, "LoadLangID") });
			GetKeyFunc().Add("Calendar", new SetKey[] { new SetKey(this, "LoadCalendar") });
		}

		/// <summary>
		/// Handles the Prop element.
		/// </summary>
		public void NewProp()
		{
			m_Prop = new Prop(GetParentNode());
			m_Prop.Name = GetXmlHelper().TryGetValue("N", m_Prop.Name);
			BOOL del = GetXmlHelper().TryGetValue("Del", m_Prop.Del);
			m_Prop.NameU = GetXmlHelper().TryGetValue("NameU", m_Prop.NameU);
			// When N is missing or empty, a non-empty NameU is used as the name, so the lookup
			// below always has a name to match on.
			if (m_Prop.NameU.Length > 0)
			{
				if (m_Prop.Name == null || m_Prop.Name.Length == 0)
				{
					m_Prop.Name = m_Prop.NameU;
				}
			}
			
			// A Row whose name matches an existing property reuses that entry, so cells merge into
			// it rather than creating a duplicate.
			Prop existProp = m_Props.GetItemByName(m_Prop.Name);
			if (existProp != null)
			{
				m_Prop = existProp;
			} 
			else 
			{
				// The ID is one more than the value returned by Add; for example a return value of
				// 0 gives ID 1.
				m_Prop.ID = m_Props.Add((m_Prop)) + 1;
			}
			// Del is read before the duplicate lookup and applied afterwards, so it reaches
			// whichever Prop ends up current.
			m_Prop.Del = del;
		}

		/// <summary>
		/// Handles the Value element.
		/// </summary>
		public void LoadValue()
		{
			Load(m_Prop.Value.Ufev);
			// The Value attribute is skipped only when F is "User." and V is "Value" together; in
			// every other case it replaces Val.
			if (!(m_Prop.Value.Ufev.F == "User." && m_Prop.Value.Ufev.V == "Value"))
			{
				m_Prop.Value.Val = GetXmlHelper().TryGetValue("Value", m_Prop.Value.Val);
			}
		}

		/// <summary>
		/// Handles the Prompt element.
		/// </summary>
		public void LoadPrompt()
		{
			Load(m_Prop.Prompt);
		}

		/// <summary>
		/// Handles the Label element.
		/// </summary>
		public void LoadLabel()
		{
			Load(m_Prop.Label);
		}

		/// <summary>
		/// Handles the Format element.
		/// </summary>
		public void LoadFormat()
		{
			Load(m_Prop.Format);
		}

		/// <summary>
		/// Handles the SortKey element.
		/// </summary>
		public void LoadSortKey()
		{
			Load(m_Prop.SortKey);
		}

		/// <summary>
		/// Handles the Type element.
		/// </summary>
		public void LoadType()
		{
			Load(m_Prop.Type.Ufe);
			string value = GetXmlHelper().TryGetValue("Value", String.Empty);
			// A non-numeric or missing Value leaves Type unchanged instead of failing.
			if (Com.Aspose.Core.System.Utils.IsNumeric(value))
			{
				// Parsing uses the invariant culture, so the result does not depend on the current
				// thread culture.
				m_Prop.Type.Value = (TypePropValue)Int32.Parse(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Handles the Invisible element.
		/// </summary>
		public void LoadInvisible()
		{
			Load(m_Prop.Invisible);
		}

		/// <summary>
		/// Handles the Verify element.
		/// </summary>
		public void LoadVerify()
		{
			Load(m_Prop.Verify);
		}

		/// <summary>
		/// Handles the LangID element.
		/// </summary>
		public void LoadLangID()
		{
			Load(m_Prop.LangID.Ufe);
			string strValue = GetXmlHelper().TryGetValue("Value", String.Empty);
			// LangID is read as a hex string, not a decimal number, and an empty string is still
			// passed to the converter.
			m_Prop.LangID.Value = Com.Aspose.Core.System.Utils.HexStringToInt(strValue);
		}

		/// <summary>
		/// Handles the Calendar element.
		/// </summary>
		public void LoadCalendar()
		{
			Load(m_Prop.Calendar.Ufe);
			string value = GetXmlHelper().TryGetValue("Value", String.Empty);
			// As with Type, only a numeric Value changes Calendar, and it is parsed with the
			// invariant culture.
			if (Com.Aspose.Core.System.Utils.IsNumeric(value))
			{
				m_Prop.Calendar.Value = (CalendarValue)Int32.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
}
