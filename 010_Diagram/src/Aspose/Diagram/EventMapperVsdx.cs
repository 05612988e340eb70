/*
 * Loads an event section into an Event object. Each registered key dispatches to a handler that
 * hands one of the event's cells to the base mapper's Load. The element being read at that moment
 * supplies the cell's content.
 */
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	/// <summary>
	/// See 2.3.2.3 Event Section
	/// </summary>
	internal class EventMapperVsdx : XmlDataMapperVsdx
	{
		/// <summary>
		/// Event whose cells the handlers fill; it also supplies the node given to the base mapper.
		/// </summary>
		private Event m_Event;

		public EventMapperVsdx(Event event_, XmlHelperVsdx xmlHelper) : base(event_.EventNode, xmlHelper)
		{
			m_Event = event_;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// Each key is tied to the handler with the matching name suffix. An element whose key
			// is not listed here gets no handler from this map.
			keyFuncMap["hwz"] = new KeyFunction[] { new KeyFunction(this, "TheData") };
			keyFuncMap["hc"] = new KeyFunction[] { new KeyFunction(this, "TheText") };
			keyFuncMap["ew"] = new KeyFunction[] { new KeyFunction(this, "EventDblClick") };
			keyFuncMap["jv"] = new KeyFunction[] { new KeyFunction(this, "EventXFMod") };
			keyFuncMap["ke"] = new KeyFunction[] { new KeyFunction(this, "EventDrop") };
			keyFuncMap["ws"] = new KeyFunction[] { new KeyFunction(this, "EventMultiDrop") };
		}

		/// <summary>
		/// 获取Event - TheData节点的值。
		/// </summary>
		public void LoadTheData()
		{
			Load(m_Event.TheData);
		}

		/// <summary>
		/// 获取Event - TheText节点的值。
		/// </summary>
		public void LoadTheText()
		{
			Load(m_Event.TheText);
		}

		/// <summary>
		/// 获取Event - EventDblClick节点的值。
		/// </summary>
		public void LoadEventDblClick()
		{
			Load(m_Event.EventDblClick);
		}

		/// <summary>
		/// 获取Event - EventXFMod节点的值。
		/// </summary>
		public void LoadEventXFMod()
		{
			Load(m_Event.EventXFMod);
		}

		/// <summary>
		/// 获取Event - EventDrop节点的值。
		/// </summary>
		public void LoadEventDrop()
		{
			Load(m_Event.EventDrop);
		}

		/// <summary>
		/// 获取Event - EventMultiDrop节点的值。
		/// </summary>
		public void LoadEventMultiDrop()
		{
			Load(m_Event.EventMultiDrop);
		}
	}
}
