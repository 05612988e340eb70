/// <summary>
/// Writes one fixed sequence: it starts the writer, adds eight entries with set numbers in a set
/// order, and closes with EndOfSequence; changing any step changes the output.
/// </summary>
internal sealed class SequenceBuilder : ContextHolder4
{
    public void BuildSequence()
    {
        ger writer = new ger(this.GetContext());
        writer.brkh();
        this.GetContextData().eusl(0, 1, false);
        this.GetContextData().eusl(0, 1, false);
        this.GetContextData().eusl(0, 1, false);
        this.GetContextData().eusl(1, 1, false);
        this.GetContextData().eusl(1, 1, false);
        this.GetContextData().eusl(0, 2, false);
        this.GetContextData().eusl(1, 1, false);
        this.GetContextData().eusl(0, 24, false);
        writer.brki(tjo.EndOfSequence);
    }
}
