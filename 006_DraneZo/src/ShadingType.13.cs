/// <summary>
/// Numbers seven shading types starting at one, so default(ShadingType), which is zero, matches no
/// member.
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
