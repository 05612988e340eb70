/// <summary>
/// Numbers the seven PDF shading types 1 to 7. No member is zero, so default(ShadingType) matches
/// no name.
/// </summary>
internal enum ShadingType : int
{
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7,
}
