/*
 * Holds properties shared by form controls: a bit field of flags addressed by StyleFlag values,
 * plus a copy method that transfers every field from another instance.
 */
using Aspose.Cells;

internal class ControlCommonData
{
    internal int Flags;
    internal int ForeColor;
    internal int BackColor;
    internal byte BorderStyle;
    internal int BorderColor;
    internal byte MousePointer;
    internal byte SpecialEffect;
    internal int PictureOptions;
    internal int DisplayStyle;
    internal byte[] MouseIcon;
    internal byte[] Patterns;
    internal int VersionInfo;
    internal char Accelerator;
    internal string GroupName;
    internal byte PictureAlignment;
    internal byte PictureSizeMode;
    internal byte PictureTiling;

    internal ControlCommonData()
    {
        // Starting values for a fresh control. Fields not set here keep their type's default.
        Flags = 27;
        BorderColor = -2147483642;
        ForeColor = -2147483630;
        BackColor = -2147483633;
        Accelerator = '\0';
        VersionInfo = 458753;
    }

    internal bool GetFlag(StyleFlag flag)
    {
        // The enum's integer value is the bit position, so a flag with value 3 tests mask 8.
        // SetFlag uses the same mapping.
        int mask = 1 << (int)flag;
        return (Flags & mask) != 0;
    }

    internal void SetFlag(StyleFlag flag, bool value)
    {
        int mask = 1 << (int)flag;
        if (value)
        {
            Flags |= mask;
            return;
        }
        Flags &= ~mask;
    }

    /// <summary>
    /// The MouseIcon and Patterns arrays are assigned by reference, not duplicated, so a later
    /// change to either array shows in both controls. The options argument is not read here. The
    /// method is virtual, so subclasses can override it to copy their own fields as well.
    /// </summary>
    internal virtual void CopyFrom(ControlCommonData source, CopyOptions options)
    {
        Accelerator = source.Accelerator;
        BackColor = source.BackColor;
        BorderColor = source.BorderColor;
        BorderStyle = source.BorderStyle;
        GroupName = source.GroupName;
        ForeColor = source.ForeColor;
        DisplayStyle = source.DisplayStyle;
        Patterns = source.Patterns;
        SpecialEffect = source.SpecialEffect;
        MouseIcon = source.MouseIcon;
        PictureSizeMode = source.PictureSizeMode;
        PictureTiling = source.PictureTiling;
        VersionInfo = source.VersionInfo;
        PictureAlignment = source.PictureAlignment;
        MousePointer = source.MousePointer;
        Flags = source.Flags;
        PictureOptions = source.PictureOptions;
    }
}
