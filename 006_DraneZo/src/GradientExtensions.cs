using System.Drawing.Drawing2D;

internal static class GradientExtensions
{
    /// <summary>
    /// Converts a gradient source into a System.Drawing.Drawing2D LinearGradientMode
    /// </summary>
    internal static System.Drawing.Drawing2D.LinearGradientMode ToGradientMode(this GradientSource mode)
    {
        // The implicit conversion from GradientSource picks the mode; this method adds no mapping.
        System.Drawing.Drawing2D.LinearGradientMode cadLinearGrad = mode;
        return cadLinearGrad;
    }
}
