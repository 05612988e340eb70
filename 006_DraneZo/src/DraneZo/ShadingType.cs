/*
 * Values 1 to 7 match the PDF shading type numbers; zero, the default, has no name.
 */
#pragma warning disable 1591

namespace DraneZo;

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
