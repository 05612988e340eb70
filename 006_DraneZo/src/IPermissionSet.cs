/// <summary>
/// Checks whether a given PdfPermission is held and returns the stored permission value.
/// </summary>
internal interface IPermissionSet
{
    bool HasPermission(DraneZo.PdfPermission permission);
    DraneZo.PdfPermission GetPermission();
}
