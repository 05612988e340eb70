/// <summary>
/// GetPages returns a StyleSheet, not a list of pages.
/// </summary>
internal interface IPageProvider
{
    //
    // Instance methods
    //
    StyleSheet GetPages();
}
