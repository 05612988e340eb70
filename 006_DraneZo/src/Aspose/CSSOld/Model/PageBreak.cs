/*
 * Lists page break choices; Auto is 0, so a default value means Auto.
 */
namespace Aspose.CSSOld.Model
{
    internal enum PageBreak
    {
        Auto,
        Always,
        Avoid,
        Left,
        Right,
    }
}
