/// <summary>
/// Shading kinds valued 1 to 7 with no zero member, so a default instance matches no name.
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
