/*
 * Holds one double per colorant of a DeviceN color space. The constructor checks that both
 * arguments are non-null, that the processor reports DeviceN, and that the value count equals its
 * colorant-name count. It then copies each value through SetValueAt. GetLimits supplies the range
 * 0 to 1.
 */
using System;

internal sealed class DeviceNColorSpace
        : ValueMapBase
{

    public DeviceNColorSpace(double[] vals, IImageProcessor cs) : base()
    {
        if (vals == null)
        {
            throw new ArgumentNullException("vals");
        }
        if (cs == null)
        {
            throw new ArgumentNullException("cs");
        }
        if (cs.GetFilter() != ColorSpaceKind.DeviceN)
        {
            throw new ArgumentException(
                    "jcSpaceIsNotDeviceN");
        }
        // This cast depends on the DeviceN kind check above. Any other kind has already thrown.
        var dn = (DeviceNColorSpace2) cs;
        // For example, three colorant names require exactly three values, or the constructor
        // throws.
        if (vals.Length != dn.GetColorantNames().Length)
        {
            throw new ArgumentException(
                    "jcWrongDim");
        }
        // The slot array is sized to the values and must exist before SetValueAt writes into it.
        this.SetValues(new double[vals.Length]);
        for (int i = 0; i < vals.Length; i++)
        {
            SetValueAt(vals[i], i);
        }
    }
    private static readonly double[] Limits =
            {
        0.0f,
        1.0f
        };

    protected override double[] GetLimits()
    {
        return Limits;
    }

    public override ColorSpaceKind GetRoot()
    {
        return ColorSpaceKind.DeviceN;
    }

    public double[] GetComponents() { return this.GetValues(); }
}
