/// <summary>
/// Maps integers to ScalingType members through a dictionary filled once, in the static
/// constructor, with each value the enum defines.
/// </summary>
internal sealed class ScalingTypeMap
{
    private static System.Collections.Generic.Dictionary<int, Aspose.Pcl.Vector.ScalingType> scalingTypes;
    static ScalingTypeMap()
    {
        scalingTypes = new System.Collections.Generic.Dictionary<int, Aspose.Pcl.Vector.ScalingType>();
        foreach (int value in System.Enum.GetValues(typeof(Aspose.Pcl.Vector.ScalingType)))
        {
            scalingTypes.Add(value, (Aspose.Pcl.Vector.ScalingType)value);
        }
    }

    public static Aspose.Pcl.Vector.ScalingType GetScalingType(int value)
    {
        // An integer with no member throws KeyNotFoundException.
        return scalingTypes[value];
    }
}
