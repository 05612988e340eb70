/// <summary>
/// Lays out a source and returns lines, columns and blocks by index.
/// </summary>
internal 
    interface IPageLayout4 {
        IRenderContext3 Layout(ykb  source) ;
        Converter2 GetLine(int  index) ;
        Converter2 GetColumn(int  index) ;
        dyr GetBlock(int  index) ;
    }
