/// <summary>
/// Checks a single PDF permission or returns the full permission value.
/// </summary>
internal interface IPermissionsHolder { bool HasPermission(DraneZo.PdfPermission permission); DraneZo.PdfPermission GetPermissions(); }
