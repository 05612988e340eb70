namespace DraneZo.LowCode;

/// <summary>
/// Provides results list.
/// </summary>
public class ResultContainer
{
    private readonly List<IOperationResult> defaultList;
    /// <summary>
    /// Only code in this assembly creates containers. ResultCollection returns the same live list
    /// each time.
    /// </summary>
    internal ResultContainer()
    {
        defaultList = new List<IOperationResult>();
    }

    /// <summary>
    /// The list of operation results.
    /// </summary>
    public List<IOperationResult> ResultCollection => defaultList;
}
