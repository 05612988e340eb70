/*
 * Copies the attributes of one event item element onto an EventItem, keeping existing values
 * wherever the XML omits an attribute.
 */
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	/// <summary>
	/// See 2.3.2.3.3 Event Item
	/// </summary>
	internal class EventItemMapperVsdx : XmlDataMapperVsdx
	{
		private EventItem m_EventItem;

		public EventItemMapperVsdx(EventItem eventItem, XmlHelperVsdx xmlHelper) : base(eventItem.EventItemNode, xmlHelper)
		{
			m_EventItem = eventItem;
		}

		/// <summary>
		/// No keys are registered, so only these attributes are read. Each lookup falls back to the
		/// value the item already holds.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_EventItem.ID = Reader.MoveToAttrScopedLookup("ID", m_EventItem.ID);
			m_EventItem.Action = Reader.MoveToAttrScopedLookup("Action", m_EventItem.Action);
			m_EventItem.EventCode = Reader.MoveToAttrScopedLookup("EventCode", m_EventItem.EventCode);
			m_EventItem.Target = Reader.MoveToAttrScopedLookup("Target", m_EventItem.Target);
			m_EventItem.TargetArgs = Reader.MoveToAttrScopedLookup("TargetArgs", m_EventItem.TargetArgs);
			m_EventItem.Enabled = Reader.MoveToAttrScopedLookup("Enabled", m_EventItem.Enabled);
		}
	}
}
