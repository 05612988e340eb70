/// <summary>
/// Maps an integer page index to its PageReference.
/// </summary>
internal interface IPageLookup
{
    PageReference GetPage(int index);
}
