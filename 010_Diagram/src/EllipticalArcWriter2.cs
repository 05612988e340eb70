/// <summary>
/// This class writes a relative elliptical arc row as XML.
/// </summary>
internal sealed class EllipticalArcWriter2
{
	private Aspose.Diagram.RelEllipticalArcTo arc;
	private XmlStreamWriter writer;

	/// <summary>
	/// Construct a new instance from it's parameters.
	/// </summary>
	/// <param name="e">The <code>RelEllipticalArcTo</code> object.</param>
	/// <param name="f">The XML writer.</param>
	internal EllipticalArcWriter2(Aspose.Diagram.RelEllipticalArcTo e, XmlStreamWriter f)
	{
		arc = e;
		writer = f;
	}

	/// <summary>
	/// Build the EllipticalArc element.
	/// </summary>
	internal void WriteArc()
	{
		// Attributes must come before the first child element, because an XML writer can only add
		// them to the start tag.
		writer.StartElement(StringTable.GetString2(-231419251));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466272));
		writer.WriteAttribute(StringTable.GetString2(-231419198), arc.IX);
		writer.WriteAttribute(StringTable.GetString2(-231419205), arc.Del);
		// This call order fixes the order of the X, Y, A, B, C and D child elements in the output.
		this.WriteX();
		this.WriteY();
		this.WriteA();
		this.WriteB();
		this.WriteC();
		this.WriteD();
		// This closes the element opened at the start of the method, so each call writes one
		// complete element.
		writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Export the EllipticalArc element's X attribute.
	/// </summary>
	internal void WriteX()
	{
		// Each of WriteX through WriteD writes one child element. It can be called alone, but only
		// while the element is open.
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), arc.X);
	}

	/// <summary>
	/// Export the EllipticalArc element's Y attribute.
	/// </summary>
	internal void WriteY()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), arc.Y);
	}

	/// <summary>
	/// Export the EllipticalArc element's A attribute.
	/// </summary>
	internal void WriteA()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), arc.A);
	}

	/// <summary>
	/// Export the EllipticalArc element's B attribute.
	/// </summary>
	internal void WriteB()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), arc.B);
	}
	
	/// <summary>
	/// Export the EllipticalArc element's C attribute.
	/// </summary>
	internal void WriteC()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231422198), arc.C);
	}
	
	/// <summary>
	/// Export the EllipticalArc element's D attribute.
	/// </summary>
	internal void WriteD()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231421462), arc.D);
	}
}
