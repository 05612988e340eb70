/*
 * Writes one Control as an XML element: StartElement, the name attribute, then eight child values
 * in a fixed order, and finally EndEmptyOrFullElement. Positions and dynamic positions go out as
 * doubles, the two connection values as formula elements, CanGlue as a bool and Prompt as a string
 * value. WriteShape writes the name attribute before any of the value writes.
 */
using Aspose.Diagram;

internal sealed class ShapeWriter
{
	// FieldOfs
	private Control control;
	private XmlStreamWriter writer;

	// Constructors
	internal ShapeWriter(Control control, XmlStreamWriter writer)
	{
		this.control = control;
		this.writer = writer;
	}

	// Functions
	internal void WriteShape()
	{
		writer.StartElement(StringTable.GetString2(-231419251));
		
		// name
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), control.Name);
		
		//data elements
		WriteXPosition();
		WriteYPosition();
		WriteXDynamic();
		WriteYDynamic();
		WriteXConnection();
		WriteYConnection();
		WriteCanGlue();
		WritePrompt();
		writer.EndEmptyOrFullElement();
	}
	internal void WriteXPosition()
	{
		// x
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), control.X);
	}
	internal void WriteYPosition()
	{
		// y
		writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), control.Y);
	}
	internal void WriteXDynamic()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231412498), control.XDyn);
	}
	internal void WriteYDynamic()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231412511), control.YDyn);
	}
	internal void WriteXConnection()
	{
		// The connection value is cast to int and written together with its Ufe formula.
		writer.WriteFormulaElement(StringTable.GetString2(-231412492), control.XCon.Ufe, (int) control.XCon.Value);
	}
	internal void WriteYConnection()
	{
		writer.WriteFormulaElement(StringTable.GetString2(-231412529), control.YCon.Ufe, (int) control.YCon.Value);
	}
	internal void WriteCanGlue()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231412542), control.CanGlue);
	}
	internal void WritePrompt()
	{
		// Prompt is cast to StrValue to suit the string-value writer.
		writer.WriteStrValueElement(StringTable.GetString2(-231412635), (StrValue) control.Prompt);
	}
}
