using System.Collections.Generic;

namespace DraneZo.Plugins;

/// <summary>
///     It's a special class that stores all of the results after any conversion was performed in the current scope.
/// </summary>
public class ResultContainer
{
    private List<IOperationResult> _resultContainer;
    /// <summary>
    /// Internal, so only plugins create containers. ResultCollection exposes the live backing list.
    /// </summary>
    internal ResultContainer()
    {
        _resultContainer = new List<IOperationResult>();
    }
    /// <summary>
    ///     A collection of result could be obtained after conversion.
    /// </summary>
    public List<IOperationResult> ResultCollection => _resultContainer;
}
