/// <summary>
/// Overwrites six properties of an Aspose.Diagram.Font in OnProcess from same-named source
/// attributes, passing each property's current value as the fallback argument to dsr.
/// </summary>
internal sealed class FontMapper : ProcessorBase
{
    public FontMapper(Aspose.Diagram.Font font, DisposableBase parent) : base(
        font.adtc(), parent)
    {
        this.font = font;
    }

    protected override void OnProcess()
    {
        this.font.ID = this.GetSource().dsr("ID", this.font.ID);
        this.font.Name = this.GetSource().dsr("Name", this.font.Name);
        this.font.UnicodeRanges = this.GetSource().dsr("UnicodeRanges", this.font.UnicodeRanges);
        this.font.CharSets = this.GetSource().dsr("CharSets", this.font.CharSets);
        this.font.Panos = this.GetSource().dsr("Panos", this.font.Panos);
        this.font.Flags = this.GetSource().dsr("Flags", this.font.Flags);
    }
    private Aspose.Diagram.Font font;
}
