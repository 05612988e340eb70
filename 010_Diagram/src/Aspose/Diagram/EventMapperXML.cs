/*
 * Maps an Event section to and from XML. It covers five cells, TheData, TheText, EventDblClick,
 * EventXFMod and EventDrop, plus one Del attribute. FillKeyFunc links each cell name to a
 * Load/Save method pair here that forwards the matching Event cell to the base LoadFunc or
 * SaveFunc. Unlike the geometry-row mappers, there is no IX attribute.
 */
using System;

namespace Aspose.Diagram
{
	internal class EventMapperXML : UmObjectMapperXML
	{
		/// <summary>
		/// Private to this class, so a subclass keeps its own reference to the same Event.
		/// </summary>
		private Event m_Event;

		public EventMapperXML(Event event_, XmlHelper xmlHelper)
			: base(event_.GetUmObject(), xmlHelper)
		{
			m_Event = event_;
		}

		protected override void FillKeyFunc()
		{
			// Each name here must be spelled exactly like the suffix of its Load and Save methods,
			// for example TheData with LoadTheData and SaveTheData.
			GetKeyFuncs().Add("TheData", new MapperFunc[] { new MapperFunc(this, "TheData"), new MapperFunc(this, "TheData") });
			GetKeyFuncs().Add("TheText", new MapperFunc[] { new MapperFunc(this, "TheText"), new MapperFunc(this, "TheText") });
			GetKeyFuncs().Add("EventDblClick", new MapperFunc[] { new MapperFunc(this, "EventDblClick"), new MapperFunc(this, "EventDblClick") });
			GetKeyFuncs().Add("EventXFMod", new MapperFunc[] { new MapperFunc(this, "EventXFMod"), new MapperFunc(this, "EventXFMod") });
			GetKeyFuncs().Add("EventDrop", new MapperFunc[] { new MapperFunc(this, "EventDrop"), new MapperFunc(this, "EventDrop") });
		}

		protected override void ReadAttributes()
		{
			// Del is the only attribute read or written for an Event.
			m_Event.Del = ReadAttributeHelper().ReadAttributeFunc("Del", m_Event.Del);
		}

		protected override void SaveAttributes()
		{
			SaveAttributeHelper().SaveAttributeFunc("Del", m_Event.Del);
		}

		public void LoadTheData()
		{
			LoadFunc(m_Event.TheData);
		}

		public void LoadTheText()
		{
			LoadFunc(m_Event.TheText);
		}

		public void LoadEventDblClick()
		{
			LoadFunc(m_Event.EventDblClick);
		}

		public void LoadEventXFMod()
		{
			LoadFunc(m_Event.EventXFMod);
		}

		public void LoadEventDrop()
		{
			LoadFunc(m_Event.EventDrop);
		}

		/// <summary>
		/// Passes the caller's element name and the TheData cell to SaveFunc.
		/// </summary>
		public void SaveTheData(String element)
		{
			SaveFunc(element, m_Event.TheData);
		}

		public void SaveTheText(String element)
		{
			SaveFunc(element, m_Event.TheText);
		}

		public void SaveEventDblClick(String element)
		{
			SaveFunc(element, m_Event.EventDblClick);
		}

		public void SaveEventXFMod(String element)
		{
			SaveFunc(element, m_Event.EventXFMod);
		}

		public void SaveEventDrop(String element)
		{
			SaveFunc(element, m_Event.EventDrop);
		}
	}
}
