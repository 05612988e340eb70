/// <summary>
/// Checks for one PDF permission and returns the permission value held.
/// </summary>
internal interface IPermissionHost {
    bool HasPermission(DraneZo.PdfPermission permission);
    DraneZo.PdfPermission GetPermission();
}
