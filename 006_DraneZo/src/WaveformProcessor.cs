/// <summary>
/// Connects a TangentPointSolver to a qjf vector-math object once, then hands each sample array to
/// it with a null second argument.
/// </summary>
internal sealed class WaveformProcessor
{
    private tik solver;

    private IVectorMath vectorMath;

    public WaveformProcessor()
    {
        this.solver = new TangentPointSolver();
        this.vectorMath = new qjf(this.solver);
    }

    public void Process(float[] samples)
    {
        this.vectorMath.__n4e83747b5fcc52e1da21c62c(samples, null);
    }
}
