internal sealed class DimensionAttributes : AttributeValue2
{
    private Attribute3 measure;
    private Attribute3 unitsPerMeasure;
    private Attribute3 errorReport;

    /// <summary>
    /// Applies only when measure is set and lies in 0..2; other values are ignored. Units per
    /// measure applies only together with a valid measure, and the error report is not used here.
    /// </summary>
    public override void ApplyEntry(RenderContext2 elements)
    {
        IGraphicsState2 state = elements.__n9531c9536985e3676d8cee53();
        if (measure != null)
        {
            int num = ((CountSource)measure).eavo();
            if (num >= 0 && num <= 2)
            {
                state.SetShadow((BorderStyle2)num);
                if (unitsPerMeasure != null)
                {
                    float value = GetUnitsPerMeasureValue();
                    // The shadow must be set first, because this conversion reads it back from the
                    // state.
                    state.SetLineWidth(LayoutMath.ConvertByUnit(value, state.GetShadow()));
                    float pointsPerUnit = LayoutMath.PointsPerUnit(state.__n9dcaa4a75fad8c332a92beca());
                    ((PageViewport)elements.__n9531c9536985e3676d8cee53()).bkqv(pointsPerUnit);
                }
            }
        }
    }

    /// <summary>
    /// Only a uniform value is accepted: a float pair or range must have equal components, or it
    /// throws; other attribute types throw ArgumentException.
    /// </summary>
    private float GetUnitsPerMeasureValue()
    {
        if (unitsPerMeasure is FloatPairAttribute)
        {
            float first = ((FloatPairAttribute)unitsPerMeasure).dthf();
            float second = ((FloatPairAttribute)unitsPerMeasure).dthh();
            if (first != second)
            {
                throw new System.NotSupportedException(StringTable5.Lookup(-844200661) + first + StringTable5.Lookup(-844200451) + second);
            }
            // Each accepted float value is also written to the console.
            System.Console.Out.WriteLine(StringTable5.Lookup(-844200576) + first);
            return first;
        }
        if (unitsPerMeasure is AttrRange)
        {
            int num = ((AttrRange)unitsPerMeasure).GetRowIndex();
            int num2 = ((AttrRange)unitsPerMeasure).GetColumnIndex();
            if (num != num2)
            {
                throw new System.NotSupportedException(StringTable5.Lookup(-844200661) + num + StringTable5.Lookup(-844200451) + num2);
            }
            return num;
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844200529) + TextUtil.dimc(unitsPerMeasure.gfnh()));
    }

    protected internal override void VisitNode(Attribute3 childElement)
    {
        // A later child with the same name replaces the earlier one.
        if (childElement.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.Measure)
        {
            measure = childElement;
        }
        else if (childElement.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.UnitsPerMeasure)
        {
            unitsPerMeasure = childElement;
        }
        else if (childElement.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.ErrorReport)
        {
            errorReport = childElement;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return AttributeValue2.ToHexString(65);
    }

    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 a)
    {
        // The children are written in a fixed order, and the code 65 follows them; it matches
        // GetName.
        AttributeValue2.WriteAttribute(measure, a);
        AttributeValue2.WriteAttribute(unitsPerMeasure, a);
        AttributeValue2.WriteAttribute(errorReport, a);
        a.godk(65);
    }

    public Attribute3 GetMeasure()
    {
        return this.measure;
    }

    public void SetMeasure(Attribute3 value)
    {
        measure = value;
    }

    public Attribute3 GetUnitsPerMeasure()
    {
        return this.unitsPerMeasure;
    }

    public void SetUnitsPerMeasure(Attribute3 value)
    {
        unitsPerMeasure = value;
    }

    public Attribute3 GetErrorReport()
    {
        return this.errorReport;
    }

    public void SetErrorReport(Attribute3 value)
    {
        errorReport = value;
    }
}
