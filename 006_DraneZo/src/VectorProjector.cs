/// <summary>
/// Projects the vector onto the axis after PrepareAxis has processed the axis.
/// </summary>
internal sealed class VectorProjector : VectorOperation
{
    protected override System.Numerics.Vector3 ProjectVector(System.Numerics.Vector3 axis, System.Numerics.Vector3 vector)
    {
        return this.ProjectOnto(vector, this.PrepareAxis(axis));
    }
}
