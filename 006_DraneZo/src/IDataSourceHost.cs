/// <summary>
/// Holds a list of IDataSource inputs and accepts more of them through AddInput.
/// </summary>
internal interface IDataSourceHost
{
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs
    {
        get;
    }
    void AddInput(DraneZo.LowCode.IDataSource input);
}
