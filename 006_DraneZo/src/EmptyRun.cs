/// <summary>
/// A run that keeps the given text and target and sets a fixed decoded key. It is marked active and
/// enabled, and both overrides do nothing.
/// </summary>
class EmptyRun:ModelBase
{
    public EmptyRun(string text, ReportElement rectangle)
    {
        this.text = text;
        target = rectangle;
        key = StringDecoder2.DecodeString(1580609119);
        isActive = true;
        isEnabled = true;
    }

    public override void Prepare()
    {
    }

    public override void __nf63639a1497252807e5ada94(ReportElement rect)
    {
    }
}
