/// <summary>
/// Bare record of eight public int fields, each zero until assigned.
/// </summary>
internal sealed class ClusterRecord
{
    public int Field1;

    public int Field2;

    public int Field3;

    public int Field4;

    public int Field5;

    public int Field6;

    public int Field7;

    public int Field8;
}
