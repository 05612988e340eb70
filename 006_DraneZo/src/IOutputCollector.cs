/// <summary>
/// Collects IDataSource outputs, exposing both the list and an add method.
/// </summary>
internal interface IOutputCollector {
System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Outputs { get; }
void AddOutput(DraneZo.LowCode.IDataSource ds);
}
