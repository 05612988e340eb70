/// <summary>
/// Applicator subclass that also requires a string label from its implementations.
/// </summary>
internal abstract class LabelBase : Applicator {
    internal abstract string Label();
}
