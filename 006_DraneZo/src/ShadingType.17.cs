/// <summary>
/// Numbers shading kinds from 1 to 7; no member takes the value 0.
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
