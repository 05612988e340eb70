/// <summary>
/// Walks a text element's string in two phases for subclasses. First, ProcessRun is called once per
/// mesh run, with position advanced after each run by the run's index span. Then
/// ProcessPlainCharacter is called for every character from the reached position to the end of the
/// text. Subclasses supply both callbacks and can read the text and run map through the protected
/// getters.
/// </summary>
internal abstract class TextRunProcessor {
    private string text;
    private readonly MeshData meshData;
    private readonly MeshData.MeshChannelMap runs;
    private int position;
    private int runIndex;

    public TextRunProcessor(TextElement element)
    {
        text = element.GetText();
        meshData = element.GetMeshData();
        // The run map is built against the full text length and is null when the element has no
        // mesh data.
        runs = ((meshData == null) ? null : new MeshData.MeshChannelMap(meshData, GetText().Length, null));
    }

    protected string GetText()
    {
        string result = text;
        return result;
    }

    protected MeshData.MeshChannelMap GetRuns()
    {
        MeshData.MeshChannelMap result = runs;
        return result;
    }

    public void Process()
    {
        // Resetting both counters means Process can be called repeatedly on the same instance.
        position = 0;
        runIndex = 0;
        // Without mesh data there are no runs, and every character is passed to
        // ProcessPlainCharacter.
        int count = ((meshData != null) ? runs.Count() : 0);
        while (runIndex < count)
        {
            ProcessRun(position, runIndex);
            MeshData.IndexTriple triple = runs.GetTriple(runIndex);
            // A run advances the position by First - Second + 1. For example, First 5 and Second 2
            // move it 4 places. A missing triple advances it by only 1.
            position += ((triple != null) ? (triple.GetFirst() - triple.GetSecond()) : 0);
            position++;
            runIndex++;
        }

        // If the runs have moved the position past the end of the text, no plain characters are
        // processed.
        while (position < text.Length)
        {
            ProcessPlainCharacter(position);
            position++;
        }
    }

    protected abstract void ProcessRun(int position, int runIndex);

    protected abstract void ProcessPlainCharacter(int position);
}
