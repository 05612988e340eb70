/// <summary>
/// GetPage returns a ComparisonResult.
/// </summary>
interface IPageProvider
{
    ComparisonResult GetPage();
}
