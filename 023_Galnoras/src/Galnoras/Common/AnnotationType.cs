namespace Galnoras.Common
{
    /// <summary>
    /// Values are implicit by position, from Text 0 to Distance 13. New members go at the end to
    /// keep existing numbers unchanged.
    /// </summary>
    public enum AnnotationType : byte
    {
        Text,

        Area,

        Point,

        TextStrikeout,

        Polyline,

        TextField,

        Watermark,

        TextReplacement,

        TextRemoval,

        Arrow,

        /// <summary>
        /// Text redaction operation, aimed to delete text from the documents. With this operation, overlapping text will be deleted, if there is any, without performing stamping/overlapping. 
        /// </summary>
        TextRedaction,

        /// <summary>
        /// Resources redaction operation, aimed to delete resources from the documents. With this operation, overlapping resources will be deleted, if there is any, without performing stamping/overlapping. 
        /// </summary>
        ResourcesRedaction,

        TextUnderline,

        Distance
    }
}
