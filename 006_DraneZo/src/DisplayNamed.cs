/// <summary>
/// Command whose name override returns the constant "ShowGrid".
/// </summary>
internal sealed class DisplayNamed : CommandBase2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return "ShowGrid";
    }
}
