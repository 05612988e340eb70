/*
 * Compositing quality choices -1 to 4, with Invalid at -1 and Default at 0.
 */
namespace Aspose.Diagram.Saving {
    public enum CompositingQuality {
        Invalid = -1,
        Default = 0,
        HighSpeed = 1,
        HighQuality = 2,
        GammaCorrected = 3,
        AssumeLinear = 4,
    }
}
