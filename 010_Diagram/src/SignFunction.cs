/// <summary>
/// Returns the sign of values[0] as 1.0, -1.0 or 0.0 and ignores index, so NaN yields 0.0;
/// HasSample accepts only a count of one.
/// </summary>
internal sealed class SignFunction : ISampleReader
{
    public SignFunction()
    {
    }

    public double ComputeWeightedSum( double[] values, int index )
    {
        if ( values[0] > 0.0 )
        {
            return 1.0;
        }

        if ( values[0] < 0.0 )
        {
            return -1.0;
        }

        return 0.0;
    }

    public bool HasSample(int count)
    {
        return count == 1;
    }

    public string GetLabel()
    {
        return StringTable.GetString2( -231277380 );
    }

}
