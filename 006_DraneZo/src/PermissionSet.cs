using DraneZo;

/// <summary>
/// Checks a single permission, or returns the whole permission value at once.
/// </summary>
internal interface PermissionSet {
    bool HasPermission(PdfPermission arg0);

    PdfPermission GetPermissions();
}
