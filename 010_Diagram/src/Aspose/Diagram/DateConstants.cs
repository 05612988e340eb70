namespace Aspose.Diagram
{
    /// <summary>
    /// Provides fields that represent some useful date time object.
    /// </summary>
    internal sealed class DateConstants
    {
        /// <summary>
        /// Both values are static. Color.Empty reports IsEmpty and is not equal to any named color
        /// such as Transparent.
        /// </summary>
        public DateConstants() { }
        /// <summary>
        /// Represents the smallest possible value of a DateTime (0001-01-01)
        /// </summary>
        internal static readonly System.DateTime DefaultDate
            = System.DateTime.MinValue;
        /// <summary>
        /// Represents an empty Color, usually the initial value.
        /// </summary>
        internal static readonly System.Drawing.Color DefaultColor
            = System.Drawing.Color.Empty;
    }
}
