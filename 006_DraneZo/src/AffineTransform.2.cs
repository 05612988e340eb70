/// <summary>
/// Stores six double coefficients, A through F, as public mutable fields.
/// </summary>
internal struct AffineTransform { public double A; public double B; public double C; public double D; public double E; public double F; }
