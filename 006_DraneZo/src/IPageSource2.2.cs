/// <summary>
/// Gives a document and a page count that can be read and set.
/// </summary>
internal 
    interface IPageSource2 {
        dem GetDocument() ;
        int GetPageCount() ;
        void SetPageCount(int  count) ;
    }
