/*
 * Document families; Undefined is -1, so the others run from Cells 0 to Svg 11.
 */
namespace Galnoras.Common
{
    public enum DocumentType
    {
        Undefined = -1,
        Cells,
        Words,
        Slides,
        Pdf,
        Html,
        Image,
        Email,
        Diagram,
        Project,
        Autocad,
        TaggedImage,
        Svg
    }
}
