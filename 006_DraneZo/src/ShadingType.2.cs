/// <summary>
/// Shading types numbered 1 to 7, so zero, the default of an uninitialized value, matches no
/// member.
/// </summary>
internal enum ShadingType
{
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7
}
