/// <summary>
/// Provides a page value and a resources object.
/// </summary>
internal interface IPageContext2
{
    ValueKinds GetPage();
    xaq GetResources();
}
