using DraneZo;

using DraneZo.Annotations;

/// <summary>
/// Names follow the PDF optional-content visibility policies. AnyOn is zero, so an unset value
/// reads as AnyOn.
/// </summary>
internal enum VisibilityPolicy {
    AnyOn = 0,
    AllOn = 1,
    AnyOff = 2,
    AllOff = 3
}
