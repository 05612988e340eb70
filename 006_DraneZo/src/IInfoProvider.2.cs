/// <summary>
/// Returns family and style name strings and a khv metrics value.
/// </summary>
internal interface IInfoProvider
{
    string GetFamilyName();

    string GetStyleName();

    khv GetMetrics();
}
