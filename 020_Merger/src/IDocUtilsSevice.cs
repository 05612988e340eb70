/// <summary>
/// Represents provider of a state
/// </summary>
internal interface IStateProvider
{
    /// <summary>
    /// Gets the state
    /// </summary>
    /// <returns>State</returns>
    IState GetState();
}

/// <summary>
/// Represents a state
/// </summary>
internal interface IState
{
    /// <summary>
    /// Checks if the state has a value
    /// </summary>
    /// <returns>True if it has a value</returns>
    bool HasValue();

    /// <summary>
    /// Gets the value
    /// </summary>
    /// <returns>Value</returns>
    object GetValue();

    /// <summary>
    /// Resets the state
    /// </summary>
    void Reset();
}
