/// <summary>
/// Takes its name from the decoded string in BuildTitle, and Clone returns a new TitledState.
/// </summary>
internal sealed class TitledState : ObjectBase
{
    // Methods
    internal override ObjectBase Clone() => new TitledState();
    internal static string BuildTitle() => StringTable2.DecodeString(936649572);
    internal override string GetName()
    {
        return TitledState.BuildTitle();
    }
}
