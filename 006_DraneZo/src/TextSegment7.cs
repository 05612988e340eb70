/*
 * Model node that stores a language code and parent, starts active, and ignores both overridden
 * callbacks.
 */
#nullable disable
internal sealed class TextSegment7 : ModelBase
{
    public TextSegment7(string newLanguageCode, ReportElement parent)
    {
        this.eqwd = newLanguageCode;
        this.target = parent;
        this.isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement oldParent)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
