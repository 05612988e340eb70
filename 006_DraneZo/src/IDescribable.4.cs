/// <summary>
/// Something that can describe itself into supplied arguments or return a description string.
/// </summary>
internal interface IDescribable
{
    void Describe(IDescribeArgs args);
    string GetDescription();
}
