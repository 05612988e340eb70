/// <summary>
/// Shading kinds numbered 1 to 7, so the default value 0 names no kind.
/// </summary>
internal enum ShadingType
{
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7,
}
