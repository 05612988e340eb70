/// <summary>
/// Abstract row data source that accepts a row-event source to observe.
/// </summary>
internal abstract class ObservableBinding : DataSourceBase<RowData>
{
	public abstract void Accept(IRowEventSource<RowData> source);
}
