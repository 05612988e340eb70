/*
 * Extends the Event mapper with one extra cell, EventMultiDrop. It adds that cell to the key table
 * and writes it in a separate tag after the base save.
 */
using System;

namespace Aspose.Diagram
{
	internal class EventMapperXMLvx : EventMapperXML
	{
		/// <summary>
		/// Stores the same Event that was passed to the base constructor, because the base field is
		/// private.
		/// </summary>
		private Event m_Event;

		public EventMapperXMLvx(Event event_, XmlHelper xmlHelper)
			: base(event_, xmlHelper)
		{
			m_Event = event_;
		}

		protected override void FillKeyFunc()
		{
			base.FillKeyFunc();
			// Unlike the inherited keys, EventMultiDrop gets only one MapperFunc entry.
			GetKeyFuncs().Add("EventMultiDrop", new MapperFunc[] { new MapperFunc(this, "EventMultiDrop") });
		}

		public override void Save()
		{
			// When the helper reports a Visio extension object, nothing is saved at all, not even
			// the base cells.
			if (GetXmlHelper().IsVisioExtensionObject() == false)
			{
				base.Save();
				// A default EventMultiDrop adds nothing. Otherwise it is wrapped in a start tag
				// that reuses the helper's current XML name, and that tag is then closed.
				if (m_Event.EventMultiDrop.IsDefault == false)
				{
					GetXmlHelper().SaveBeginTag(GetXmlHelper().GetCurrentXmlName(), XmlElementType.START);
					SaveEventMultiDrop("EventMultiDrop");
					GetXmlHelper().SaveEndTag();
				}
			}
		}

		public void LoadEventMultiDrop()
		{
			LoadFunc(m_Event.EventMultiDrop);
		}

		public void SaveEventMultiDrop(String element)
		{
			SaveFunc(element, m_Event.EventMultiDrop, XmlElementType.START);
		}
	}
}
