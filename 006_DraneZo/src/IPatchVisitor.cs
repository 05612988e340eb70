/// <summary>
/// Receives patches to apply, one per call.
/// </summary>
internal interface IPatchVisitor
{
    void Apply(jyf patch);
}
