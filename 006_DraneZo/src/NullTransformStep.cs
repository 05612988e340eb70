/// <summary>
/// A transform step that is active from construction but does nothing when run or completed.
/// </summary>
internal sealed class NullTransformStep : ModelBase
{
    /**
    Initializes a new instance of the NullTransformStep class.
    @param name Describes the step.
    @param action The target element.
    **/
    public NullTransformStep(string name, ReportElement action)
    {
        this.name = name;
        this.target = action;
        this.isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement context)
    { }

    public override void Complete()
    { }
}
