/// <summary>
/// Supplies a zdz through GetPage.
/// </summary>
internal interface IPageSource
{
    zdz GetPage();
}
