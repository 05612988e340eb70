/// <summary>
/// Supplies a single page object through GetPage.
/// </summary>
internal interface IPageSource {
    rqv GetPage();
}
