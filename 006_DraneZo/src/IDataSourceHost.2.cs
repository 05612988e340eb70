/// <summary>
/// Exposes a list of IDataSource inputs through a getter-only property, which still returns a
/// mutable List, and a method that adds one input.
/// </summary>
interface IDataSourceHost
{
    
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs { get; }
    
    void AddInput(DraneZo.LowCode.IDataSource p0);
}
