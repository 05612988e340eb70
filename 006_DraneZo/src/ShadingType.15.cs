/// <summary>
/// Shading kinds numbered 1 to 7. Since there is no zero member, default(ShadingType) matches none
/// of them.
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
