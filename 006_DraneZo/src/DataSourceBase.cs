/// <summary>
/// Generic interface whose Accept takes an IRowEventSource producing T0 rows.
/// </summary>
internal interface DataSourceBase<T0> where T0 : IDataRow
{
  void Accept(IRowEventSource<T0> p0);
}
