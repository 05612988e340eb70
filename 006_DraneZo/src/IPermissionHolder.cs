/// <summary>
/// Reports a PdfPermission set and tests single permissions.
/// </summary>
internal interface IPermissionHolder
{
    bool HasPermission(DraneZo.PdfPermission permission);
    DraneZo.PdfPermission GetPermissions();
}
