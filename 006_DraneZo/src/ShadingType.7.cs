/*
 * Shading kinds numbered 1 to 7 in declaration order.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Config(ElementFlags.Visible)]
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
