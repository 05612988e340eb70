/// <summary>
/// Values run from 1 to 7 starting at FunctionBased, so the default value 0 matches no named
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
