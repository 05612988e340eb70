using System.Collections.Generic;

/// <summary>
/// Represents holder of an integer list
/// </summary>
internal interface IIntegerListHolder
{
    /// <summary>
    /// Gets indexes
    /// </summary>
    /// <returns>Indexes</returns>
    List<int> GetIndexes();
}
