namespace Galnoras.Common
{
#region DocumentType

    /// <summary>
    /// Document type
    /// </summary>
    public enum DocumentType
    {
        // Unknown
        Undefined = -1,
        // Text
        Cells = 0,
        /// <summary>
        /// Cells takes 0, so an unset DocumentType field reads as Cells rather than Undefined.
        /// </summary>
        Words = 1,
        Slides = 2,
        Pdf = 3,
        Html = 4,
        // Visual
        Image = 5,
        Email = 6,
        // Visual
        Diagram = 7,
        Project = 8,
        Autocad = 9,
        // Visual
        TaggedImage = 10,
        // Visual
        Svg = 11
    }

#endregion
}
