/// <summary>
/// Tests one PdfPermission at a time and returns a PdfPermission value.
/// </summary>
internal interface PermissionBase
{
	bool HasPermission(DraneZo.PdfPermission permission);

	DraneZo.PdfPermission GetPermissions();
}
