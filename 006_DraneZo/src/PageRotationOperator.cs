/// <summary>
/// Holds an optional page angle attribute captured by VisitNode. ApplyEntry adds its integer value
/// to the device path's current page angle, so repeated applications accumulate; for example, 90 on
/// top of 90 gives 180. It then calls setAddAttribute(true) on the painter cast to
/// IIndexedCollection, and does nothing if the attribute is absent. writeOpAttributes writes the
/// attribute followed by opcode 118.
/// </summary>
internal sealed class PageRotationOperator : AttributeValue2
{
    private Attribute3 pageAngle;
    public override void ApplyEntry(RenderContext2 p)
    {
        IIndexedCollection painter = (IIndexedCollection)p;
        if (pageAngle != null)
        {
            int dw = AttributeValue2.GetIntValue(pageAngle);
            int angle = painter.getDevice().getGraphicsPath().getPageAngle() + dw;
            painter.getDevice().getGraphicsPath().setPageAngle(angle);
            painter.setAddAttribute(true);
        }
    }
    public override string RotationOperatorName()
    {
        return AttributeValue2.ToHexString(118);
    }
    public override void writeOpAttributes(Emitter4 dos)
    {
        AttributeValue2.WriteAttribute(pageAngle, dos);
        dos.writeOp(118);
    }
    protected internal override void VisitNode(Attribute3 attr)
    {
        if (attr.getName() == Aspose.Pcl.Creader.Attr.AttrName.PageAngle)
        {
            pageAngle = attr;
        }
    }
    /// <returns>Returns the PageAngle.</returns>
    public Attribute3 GetPageAngle()
    {
        return pageAngle;
    }
    public void SetPageAngle(Attribute3 wpa)
    {
        pageAngle = wpa;
    }
}
