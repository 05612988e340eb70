/// <summary>
/// Shading kinds numbered upward from 1, with Axial at 2 through TenzorproductPatchMesh at 7, so
/// zero names no member.
/// </summary>
enum ShadingType
{
	FunctionBased = 1,
	Axial,
	Radial,
	FeeFormGouraudShadedTriangleMesh,
	LatticeFormGouraudShadedTriangleMesh,
	CoonsPatchMesh,
	TenzorproductPatchMesh
}
