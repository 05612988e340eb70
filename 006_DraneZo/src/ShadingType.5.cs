/// <summary>
/// Shading kinds numbered 1 to 7. No member is 0, so default(ShadingType) matches none of them.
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
