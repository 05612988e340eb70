/// <summary>
/// PDF shading types numbered 1 through 7, matching the format's ShadingType values, so 0 matches
/// no member.
/// </summary>
internal enum ShadingType
{
    FunctionBased = 1,
    Axial,
    Radial,
    FeeFormGouraudShadedTriangleMesh,
    LatticeFormGouraudShadedTriangleMesh,
    CoonsPatchMesh,
    TenzorproductPatchMesh
}
