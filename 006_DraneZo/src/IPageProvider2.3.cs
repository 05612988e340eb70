/// <summary>
/// Returns an aanh page from its single GetPage method.
/// </summary>
internal interface IPageProvider2
{
    aanh GetPage();
}
