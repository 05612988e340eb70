/// <summary>
/// Counter set exposing rows and columns by index, table info, and a description of a cell
/// addressed either by indices or by row and column values.
/// </summary>
internal interface ITableView : ICounterSet {
  IConfigValues GetRow           (      int index            ) ; 
  IConfigValues GetColumn (      int index            ) ; 
  IResourceInfo GetInfo (                        ) ; 
  string Describe     (      int row, int column  ) ; 
  string Describe      ( IConfigValues row, IConfigValues column) ; 
}
