using DraneZo;

using DraneZo.Text;

/// <summary>
/// Values 1 to 7 follow the PDF ShadingType numbers, so they must not be renumbered.
/// </summary>
internal enum ShadingType {
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7
}
