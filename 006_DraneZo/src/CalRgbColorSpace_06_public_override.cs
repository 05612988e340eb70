internal sealed partial class CalRgbColorSpace : ColorSpace5 {
    private double[] matrix;
    private double[] gamma;
    public CalRgbColorSpace(IItemList3 array, INamedValue name) : this(array) {
        NameValue = name;
    }
    /// <summary>
    /// Normalize and Interpolate return the input array unchanged, and range and steps are ignored.
    /// </summary>
    public override double[] Normalize(double[] values, double[] range) {
        return values;
    }
    public override byte[] Normalize(byte[] values, byte[] range) {
        return values;
    }
    public override double[] Interpolate(double[] values, double[] range, int steps) {
        return values;
    }
    public override byte[] Interpolate(byte[] values, byte[] range, int steps) {
        return values;
    }
    public override ColorSpaceKind4 Kind {
        get {
            return ColorSpaceKind4.CalRGB;
        }
    }
    /// <summary>
    /// One value each for red, green and blue.
    /// </summary>
    public override int ComponentCount {
        get {
            return 3;
        }
    }
    public override IAnnotationCollection2 CreateWorkspace {
        get {
            return new AnnotationCollection();
        }
    }
    /// <summary>
    /// The base check runs first, then every component must lie in 0..1 inclusive. 1.0 passes and
    /// 1.0001 fails.
    /// </summary>
    protected override bool IsInRange(double[] values) {
        if (!base.IsInRange(values)) {
            return false;
        }
        foreach (double value in values) {
            if (value < 0d || value > 1d) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Each component is raised to its gamma, then the matrix is read by columns: indices 0, 3 and
    /// 6 feed X. For input {1,1,1}, x = (m0+m3+m6)/white[0]. At least three components are
    /// required.
    /// </summary>
    public override double[] ToXyz(double[] components) {
        double red = System.Math.Pow(components[0], GetGamma()[0]);
        double green = System.Math.Pow(components[1], GetGamma()[1]);
        double blue = System.Math.Pow(components[2], GetGamma()[2]);
        double x = (GetMatrix()[0] * red + GetMatrix()[3] * green + GetMatrix()[6] * blue) / GetWhitePoint()[0];
        double y = (GetMatrix()[1] * red + GetMatrix()[4] * green + GetMatrix()[7] * blue) / GetWhitePoint()[1];
        double z = (GetMatrix()[2] * red + GetMatrix()[5] * green + GetMatrix()[8] * blue) / GetWhitePoint()[2];
        return new double[]{x, y, z};
    }
}
