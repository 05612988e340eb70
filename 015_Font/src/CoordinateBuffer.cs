/// <summary>
/// Holds one array of doubles: GetValues returns the stored reference and SetValues replaces it
/// with the array passed in.
/// </summary>
internal sealed class CoordinateBuffer
{
    #region Fields

    private double[] hxr;

    #endregion

    #region Public Properties

    public double[] GetValues()
    {
        return this.hxr;
    }

    public void SetValues(double[] values)
    {
        this.hxr = values;
    }

    #endregion
}
