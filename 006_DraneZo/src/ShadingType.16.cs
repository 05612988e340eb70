/// <summary>
/// PDF shading types 1 to 7, from function-based through patch meshes. No member has value 0.
/// </summary>
internal enum ShadingType : int
{
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7
}
