/// <summary>
/// Writes a content node by first building a LengthCounter from eshx() and the length of dhyo(),
/// then writing the base content, then the counter; WriteHeaderValue reads that counter.
/// </summary>
internal sealed class ContentBlock : ContentNodeBase
{
    private LengthCounter lengthCounter;
    public override void WriteContent(OutputWriter writer)
    {
        this.lengthCounter = new LengthCounter(this.eshx());
        this.lengthCounter.elto((int) this.dhyo().Length);
        base.WriteContent(writer);
        this.lengthCounter.WriteContent(writer);
    }

    internal override void WriteHeaderValue(OutputWriter writer)
    {
        // lengthCounter stays null until WriteContent has run, so this needs WriteContent to be
        // called first.
        writer.dret(StringTable.gsek(-702200317), this.lengthCounter.eshz());
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string Name()
    {
        return StringTable.gsek(-702200302);
    }
}
