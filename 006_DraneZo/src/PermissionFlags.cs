/*
 * Stores a combination of PdfPermission bits in one int and answers whether every bit of a
 * requested permission is present.
 */
using System;
using DraneZo;

internal sealed class PermissionFlags : PermissionBase
{
    private readonly int permissions;

    public PermissionFlags() => this.permissions = default;

    public PermissionFlags(int mask) : this()
    {
        // Each defined PdfPermission value is ANDed with the mask, so a mask bit that belongs to
        // no defined value is dropped.
        foreach (var permission in ((PdfPermission[])System.Enum.GetValues(typeof(PdfPermission))))
            this.permissions = this.permissions | ((int)permission & mask);
    }

    public PermissionFlags(params PdfPermission[] values) : this()
    {
        foreach (var permission in values)
            permissions |= (int)permission;
    }

    public PermissionFlags(PdfPermission value) : this() => this.permissions = (int)value;

    [System.Runtime.CompilerServices.SpecialName]
    public PdfPermission GetPermissions() => (PdfPermission)this.permissions;

    /// <summary>
    /// A combined permission passes only if all its bits are set, and a zero value always passes.
    /// </summary>
    public bool HasPermission(PdfPermission permission) => ((int)permission & this.permissions) == (int)permission;
}
