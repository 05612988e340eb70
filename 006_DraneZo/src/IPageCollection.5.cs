/// <summary>
/// Looks up page state and size by int index, with HasPage, resources and all pages.
/// </summary>
interface IPageCollection
{
    IntegerOperand Resources();
    IPageState GetPage(int p0);
    IPageState GetPageSize(int p0);
    bool HasPage(int p0);
    IPageState Pages();
}
