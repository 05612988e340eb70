/*
 * Writes one gradient stop as an XML element. It opens the element and writes the stop's index as
 * an attribute. It then writes color, transparency and position as child value elements in that
 * order, and closes the element.
 */
using Aspose.Diagram;

internal sealed class GradientStopWriter
{
	private GradientStop m_stop;
	private XmlStreamWriter m_writer;

	internal GradientStopWriter(GradientStop stop, XmlStreamWriter writer)
	{
		m_stop = stop;
		m_writer = writer;
	}

	internal void WriteStop()
	{
		m_writer.StartElement(StringTable.GetString2(-231419251));
		// The index attribute is written before any child element, while the start tag is still
		// open.
		m_writer.WriteAttribute(StringTable.GetString2(-231419198), m_stop.GetIndex());
		WriteColor();
		WriteTransparency();
		WritePosition();
		m_writer.EndEmptyOrFullElement();
	}

	internal void WriteColor()
	{
		m_writer.WriteColorValueElement(StringTable.GetString2(-231466821), m_stop.Color);
	}

	internal void WriteTransparency()
	{
		m_writer.WriteDoubleValueElement(StringTable.GetString2(-231466877), m_stop.Transparency);
	}

	internal void WritePosition()
	{
		m_writer.WriteDoubleValueElement(StringTable.GetString2(-231467168), m_stop.Position);
	}
}
