using Aspose.Diagram;

internal sealed class SmartTagDefWriter
{
    private SmartTagDef smartTagDef;
    private XmlStreamWriter writer;

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartTagDefWriter" /> class.
    /// </summary>
    /// <param name="smartTagDef">The smart tag definition.</param>
    /// <param name="writer">The xml writer.</param>
    internal SmartTagDefWriter(SmartTagDef smartTagDef, XmlStreamWriter writer)
    {
        this.smartTagDef = smartTagDef;
        this.writer = writer;
    }

    /// <summary>
    /// Serializes the specified smart tag definition.
    /// </summary>
    internal void WriteSmartTag()
    {
        writer.StartElement("Row");
        writer.WriteAttribute(IXConst.IX, smartTagDef.ID);
        // IX is always written from ID, while the N attribute is left out whenever NameU is empty.
        writer.WriteNonEmptyAttribute(IXConst.N, smartTagDef.NameU);
        // The cells go out in this fixed order, which sets the order of the child elements in the
        // written XML.
        WriteX();
        WriteY();
        WriteTagName();
        WriteXJustify();
        WriteYJustify();
        WriteDisplayMode();
        WriteButtonFace();
        WriteDisabled();
        WriteDescription();
        // Closes the Row element opened above. It must come after the last cell write so that
        // every child lands inside it.
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// Writes the x cell.
    /// </summary>
    internal void WriteX()
    {
        writer.WriteDoubleValueElement(EventConst.EVENT_BEHAVIOR_X, smartTagDef.X);
    }

    /// <summary>
    /// Writes the y cell.
    /// </summary>
    internal void WriteY()
    {
        writer.WriteDoubleValueElement(EventConst.EVENT_BEHAVIOR_Y, smartTagDef.Y);
    }

    /// <summary>
    /// Writes the tag name cell.
    /// </summary>
    internal void WriteTagName()
    {
        writer.WriteStrValueElement(IXConst.CELL_TAGNAME, (StrValue)smartTagDef.TagName);
    }

    /// <summary>
    /// Writes the x justify cell.
    /// </summary>
    internal void WriteXJustify()
    {
        // The formula goes out together with the value cast to int. YJustify and DisplayMode are
        // written the same way.
        writer.WriteFormulaElement(IXConst.CELL_XJUSTIFY, smartTagDef.XJustify.Ufe, (int)smartTagDef.XJustify.Value);
    }

    /// <summary>
    /// Writes the y justify.
    /// </summary>
    internal void WriteYJustify()
    {
        writer.WriteFormulaElement(IXConst.CELL_YJUSTIFY, smartTagDef.YJustify.Ufe, (int)smartTagDef.YJustify.Value);
    }

    /// <summary>
    /// Writes the display mode.
    /// </summary>
    internal void WriteDisplayMode()
    {
        writer.WriteFormulaElement(IXConst.CELL_DISPLAYMODE, smartTagDef.DisplayMode.Ufe, (int)smartTagDef.DisplayMode.Value);
    }

    /// <summary>
    /// Writes the ButtonFace cell.
    /// </summary>
    internal void WriteButtonFace()
    {
        writer.WriteStrValueElement(IXConst.CELL_BUTTONFACE, (StrValue)smartTagDef.ButtonFace);
    }

    /// <summary>
    /// Writes the Disabled cell.
    /// </summary>
    internal void WriteDisabled()
    {
        writer.WriteBoolValueElement(IXConst.CELL_DISABLED, smartTagDef.Disabled);
    }

    /// <summary>
    /// Writes the description cell.
    /// </summary>
    internal void WriteDescription()
    {
        writer.WriteStrValueElement(IXConst.CELL_DESCRIPTION, (StrValue)smartTagDef.Description);
    }
}
