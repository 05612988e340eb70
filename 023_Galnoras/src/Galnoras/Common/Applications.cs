/*
 * Bit flags, one per application from Dashboard 0x1 to Viewer 0x40; All ORs the seven together
 * into 0x7F.
 */
namespace Galnoras.Common
{
    public enum Applications
    {
        Dashboard = 0x1,
        Annotation = 0x2,
        Assembly = 0x4,
        Conversion = 0x8,
        Comparison = 0x10,
        Signature = 0x20,
        Viewer = 0x40,
        All = Dashboard | Annotation | Assembly | Conversion | Comparison | Signature | Viewer
    }
}
