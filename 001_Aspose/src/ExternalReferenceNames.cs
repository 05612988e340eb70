/// <summary>
/// Mutable holder of four string parts, each null until assigned.
/// </summary>
internal sealed class ExternalReferenceNames
{
    public string FirstPart;
    public string SecondPart;
    public string ThirdPart;
    public string FourthPart;
    public ExternalReferenceNames()
    {
    }
}
