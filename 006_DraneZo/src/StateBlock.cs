/// <summary>
/// Mutable holder of twelve uint words and an Entries array of ham; the empty constructor leaves
/// every word zero and Entries null.
/// </summary>
internal sealed class StateBlock {
    public uint StateWord0;
    public uint StateWord1;
    public uint StateWord2;
    public uint StateWord3;
    public uint StateWord4;
    public uint StateWord5;
    public uint StateWord6;
    public uint StateWord7;
    public uint StateWord8;
    public uint StateWord9;
    public uint StateWord10;
    public uint StateWord11;
    public ham[] Entries;
    public StateBlock() {
    }
}
