/// <summary>
/// Fixed record descriptor: kind 2, "spl" and a numeric identifier.
/// </summary>
internal sealed class LabelRecord5 : TextNodeBase
{
    public LabelRecord5()
        : base(2, "spl", 16505)
    {
    }
}
