/// <summary>
/// Narrows three ranges from ColorHistogram values: ExpandTo compares Bias, Scale and Weight with
/// the X, Y and Z pairs. Each min starts at 0 and each max at double.MaxValue. After calls with
/// Bias 3 then 5, minX is 5 and maxX is 3.
/// </summary>
internal sealed class BoundsTracker
{
    private double minX;
    private double maxX;
    
    private double minY;
    private double maxY;
    
    private double minZ;
    private double maxZ;
    
    public BoundsTracker()
    {
        SetMinX(0d);
        SetMaxX(double.MaxValue);
        
        SetMinY(0d);
        SetMaxY(double.MaxValue);
        
        SetMinZ(0d);
        SetMaxZ(double.MaxValue);
    }

    internal double GetMinX()
    {
        return minX;
    }

    private void SetMinX(double value)
    {
        minX = value;
    }

    internal double GetMaxX()
    {
        return maxX;
    }

    private void SetMaxX(double value)
    {
        maxX = value;
    }

    internal double GetMinY()
    {
        return minY;
    }

    private void SetMinY(double value)
    {
        minY = value;
    }

    internal double GetMaxY()
    {
        return maxY;
    }

    private void SetMaxY(double value)
    {
        maxY = value;
    }

    internal double GetMinZ()
    {
        return minZ;
    }

    private void SetMinZ(double value)
    {
        minZ = value;
    }

    internal double GetMaxZ()
    {
        return maxZ;
    }

    private void SetMaxZ(double value)
    {
        maxZ = value;
    }

    /// <summary>
    /// Each min rises to a larger value and each max falls to a smaller one. So a min ends as the
    /// largest value passed (never below 0) and a max as the smallest passed. The getters read the
    /// fields, so both tests in a pair see the state before that pair is updated.
    /// </summary>
    public void ExpandTo(ColorHistogram a)
    {
        if (GetMinX() < a.Bias)
        {
            SetMinX(a.Bias);
        }

        if (GetMaxX() > a.Bias)
        {
            SetMaxX(a.Bias);
        }

        if (GetMinY() < a.Scale)
        {
            SetMinY(a.Scale);
        }

        if (GetMaxY() > a.Scale)
        {
            SetMaxY(a.Scale);
        }

        if (GetMinZ() < a.Weight)
        {
            SetMinZ(a.Weight);
        }

        if (GetMaxZ() > a.Weight)
        {
            SetMaxZ(a.Weight);
        }
    }
}
