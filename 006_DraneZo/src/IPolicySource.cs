/// <summary>
/// Returns the xub policy value for this source.
/// </summary>
internal interface IPolicySource
{
    xub GetPolicy();
}
