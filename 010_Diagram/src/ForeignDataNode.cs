/*
 * Processor for a Foreign object: it reads the Del attribute from the source and routes four
 * attribute names to setters that pass the object's image offset X, offset Y, width or height to
 * the base ApplyValue. AddNodeAttributes registers the same four names with the options table as
 * method invokers. A name is therefore handled either through HandleAttribute or through those
 * invokers.
 */
using Aspose.Diagram;

internal sealed class ForeignDataNode : ProcessorBase
{
    private Foreign foreign;

    public ForeignDataNode(Foreign foreign, DisposableBase cntx)
        : base(foreign.adtz(), cntx)
    {
        this.foreign = foreign;
    }

    public void HandleAttribute(string name)
    {

        #region FOREIGN PROPS

        // Names matching none of the four keys are ignored.
        if (name == StringTable.GetString2(-231455786))
        {
            SetImgOffsetX();
        }
        else if (name == StringTable.GetString2(-231455833))
        {
            SetImgOffsetY();
        }
        else if (name == StringTable.GetString2(-231455824))
        {
            SetImgWidth();
        }
        else if (name == StringTable.GetString2(-231455865))
        {
            SetImgHeight();
        }
        #endregion
    }

    protected void AddNodeAttributes()
    {
        // Each key gets a one-element invoker array tied to this node and a second string-table
        // entry; the keys are the same ones HandleAttribute compares against.
        MethodInvoker[] offsetX = new MethodInvoker[1];
        offsetX[0] = new MethodInvoker(this, StringTable.GetString2(-231446944));
        GetOptions().Register(StringTable.GetString2(-231455786), offsetX);
        MethodInvoker[] offsetY = new MethodInvoker[1];
        offsetY[0] = new MethodInvoker(this, StringTable.GetString2(-231446963));
        GetOptions().Register(StringTable.GetString2(-231455833), offsetY);
        MethodInvoker[] width = new MethodInvoker[1];
        width[0] = new MethodInvoker(this, StringTable.GetString2(-231446950));
        GetOptions().Register(StringTable.GetString2(-231455824), width);
        MethodInvoker[] height = new MethodInvoker[1];
        height[0] = new MethodInvoker(this, StringTable.GetString2(-231447003));
        GetOptions().Register(StringTable.GetString2(-231455865), height);
    }

    protected override void OnProcess()
    {
        // The existing Del value is passed in with the attribute name, and whatever dsr returns
        // replaces it.
        this.foreign.Del = GetSource().dsr(StringTable.GetString2(-231419205), this.foreign.Del);
    }

    /// <summary>
    /// Trigger/send a property write.
    /// </summary>
    public void SetImgOffsetX()
    {
        ApplyValue(this.foreign.ImgOffsetX);
    }

    /// <summary>
    /// Trigger/send a property write.
    /// </summary>
    public void SetImgOffsetY()
    {
        ApplyValue(this.foreign.ImgOffsetY);
    }

    /// <summary>
    /// Trigger/send a property write.
    /// </summary>
    public void SetImgWidth()
    {
        ApplyValue(this.foreign.ImgWidth);
    }

    /// <summary>
    /// Trigger/send a property write.
    /// </summary>
    public void SetImgHeight()
    {
        ApplyValue(this.foreign.ImgHeight);
    }
}
