/// <summary>
/// Keeps the DsaParameters2 it was built from, and passes dims.busa().cjlc() minus one to the base
/// constructor.
/// </summary>
internal class ListObjectEntry : RecordBase3
{
    private readonly DsaParameters2 parameters;

    public ListObjectEntry(RandomSource3 model, DsaParameters2 dims) : base(model, dims.busa().cjlc() - 1)
    {
        this.parameters = dims;
    }

    public DsaParameters2 GetParameters()
    {
        return this.parameters;
    }
}
