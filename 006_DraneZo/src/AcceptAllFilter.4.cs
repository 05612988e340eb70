/// <summary>
/// Filter that accepts every candidate unconditionally; its label comes from StringTable3.
/// </summary>
[System.Serializable]
internal sealed class AcceptAllFilter : FilterBase3
{
    public override string GetLabel() => StringTable3.GetString(561389374);
    public override bool    Accepts(Candidate candidate) => true;
}
