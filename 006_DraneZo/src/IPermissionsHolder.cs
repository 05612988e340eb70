/*
 * Reports held DraneZo.PdfPermission values, as a whole or one at a time.
 */
#pragma warning disable

internal interface IPermissionsHolder
{
    bool HasPermission(DraneZo.PdfPermission p);
    DraneZo.PdfPermission GetPermissions();
}
