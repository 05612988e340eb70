/// <summary>
/// Abstract model base that exposes its weights and its bias as float arrays.
/// </summary>
internal abstract class ModelParameters : ModelBase
{
    public abstract float[] GetWeights();
    public abstract float[] GetBias();
}
