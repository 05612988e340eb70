/// <summary>
/// Numbers shading types from one to seven, so the default value of zero matches none of them.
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
