/// <summary>
/// Supplies a text description of the implementing object.
/// </summary>
internal interface IDescribed
{
    string GetDescription();
}
