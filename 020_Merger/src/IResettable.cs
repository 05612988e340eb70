/// <summary>
/// Represents an object that can be reset
/// </summary>
internal interface IResettable
{
    /// <summary>
    /// A class implementing both this and IState must provide both Reset2 and Reset.
    /// </summary>
    void Reset2();
}
