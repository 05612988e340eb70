//Encapsulates the members of a single custom visio property.
internal sealed class ShapeSheetPropWriter
{
    private Aspose.Diagram.Prop source;
    private Aspose.Diagram.Prop baseline;
    private XmlStreamWriter writer;
    private AttributeWriter attributeWriter;

    //Supports initialization by source node, target element and the source value.
    //
    //  The source data.
    //  The target element.
    //  The data the source is compared against.
    internal ShapeSheetPropWriter(Aspose.Diagram.Prop prop, XmlStreamWriter writer, Aspose.Diagram.Prop baselineProp)
    {
        source = prop;
        baseline = baselineProp;
        this.writer = writer;
        attributeWriter = new AttributeWriter(writer);
    }

    //Transforms the row member data into valid xml based on the values.
    internal void WriteProperty()
    {
        writer.StartElement(StringTable.GetString2(-231419251));

        // Name takes priority over NameU, and when both are empty no name attribute is written.
        if (source.Name.Length > 0)
        {
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), source.Name);
        }
        else if (source.NameU.Length > 0)
        {
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), source.NameU);
        }

        writer.WriteAttribute(StringTable.GetString2(-231419205), source.Del);

        // Each member is written only when there is no baseline or when the member differs from
        // it, so an inherited row writes only what was changed.
        if (baseline == null || !source.Value.Equals(baseline.Value))
        {
            WriteValue();
        }

        if (baseline == null || !source.Prompt.Equals(baseline.Prompt))
        {
            WritePrompt();
        }

        if (baseline == null || !source.Label.Equals(baseline.Label))
        {
            WriteLabel();
        }

        if (baseline == null || !source.Format.Equals(baseline.Format))
        {
            WriteFormat();
        }

        if (baseline == null || !source.Type.Equals(baseline.Type))
        {
            WriteType();
        }

        if (baseline == null || !source.SortKey.Equals(baseline.SortKey))
        {
            WriteSortKey();
        }

        if (baseline == null || !source.Invisible.Equals(baseline.Invisible))
        {
            WriteInvisible();
        }

        if (baseline == null || !source.Verify.Equals(baseline.Verify))
        {
            WriteVerify();
        }

        if (baseline == null || !source.LangID.Equals(baseline.LangID))
        {
            WriteLangId();
        }

        if (baseline == null || !source.Calendar.Equals(baseline.Calendar))
        {
            WriteCalendar();
        }

        writer.EndEmptyOrFullElement();
    }

    //Transforms the value member data into valid xml based on the values.
    internal void WriteValue()
    {
        // For a type value of 0, the value unit is set to STR before writing. This changes the
        // source object.
        if (source.Type.Value == 0)
        {
            if (source.Value.Ufev != null)
            {
                source.Value.Ufev.Unit = Aspose.Diagram.MeasureConst.STR;
            }
        }

        writer.WriteValueElementNamed(StringTable.GetString2(-231412614), source.Value);
    }

    //Transforms the prompt member data into valid xml based on the values.
    internal void WritePrompt()
    {
        writer.WriteStrValueElement(StringTable.GetString2(-231412635), source.Prompt);
    }

    //Transforms the label member data into valid xml based on the values.
    internal void WriteLabel()
    {
        writer.WriteStrValueElement(StringTable.GetString2(-231412924), source.Label);
    }

    //Transforms the format member data into valid xml based on the values.
    internal void WriteFormat()
    {
        writer.WriteStrValueElement(StringTable.GetString2(-231412643), source.Format);
    }

    //Transforms the type member data into valid xml based on the values.
    internal void WriteType()
    {
        writer.WriteFormulaElement(StringTable.GetString2(-231412324), source.Type.Ufe, (int)source.Type.Value);
    }

    //Transforms the sortKey member data into valid xml based on the values.
    internal void WriteSortKey()
    {
        writer.WriteStrValueElement(StringTable.GetString2(-231419386), source.SortKey);
    }

    //Transforms the invisible member data into valid xml based on the values.
    internal void WriteInvisible()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231418906), source.Invisible);
    }

    //Transforms the verify member data into valid xml based on the values.
    internal void WriteVerify()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231412904), source.Verify);
    }

    //Transforms the langId member data into valid xml based on the values.
    internal void WriteLangId()
    {
        writer.WriteIntValueElement(StringTable.GetString2(-231420599), source.LangID);
    }

    //Transforms the calendar member data into valid xml based on the values.
    internal void WriteCalendar()
    {
        writer.WriteFormulaElement(StringTable.GetString2(-231412722), source.Calendar.Ufe, (int)source.Calendar.Value);
    }
}
