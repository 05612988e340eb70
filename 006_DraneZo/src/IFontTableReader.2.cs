/// <summary>
/// Validity check plus two ReadTables overloads that return jagged int arrays; the longer one adds
/// a codeIndex.
/// </summary>
internal interface IFontTableReader{bool IsValid();int[][]ReadTables(ITextIterator iterator,string name,string code,int codeIndex);int[][]ReadTables(ITextIterator iterator,string name,string code);}
