/// <summary>
/// Declares a single parameterless Evaluate call.
/// </summary>
internal interface IComponent
{
    void Evaluate();
}
