/// <summary>
/// Shading kinds numbered 1 to 7, as in the PDF ShadingType entry; no member is 0.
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
