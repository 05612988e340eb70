using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the vertical alignment of the stamp for text and paragraph stamps, except stamps of the stamp with the type <see cref="ImageStamp"/>.
    /// </summary>
    [Obsolete("Use DraneZo.VerticalAlignment type")]
    public sealed class VerticalAlignmentType
    {
        /// <summary>
        /// Creates a VerticalAlignmentType object
        /// </summary>
        /// <param name="name">defines the alignment type, may be one of the "Bottom", "Center" or "Top"</param>
        public VerticalAlignmentType(string name)
        {
            // The name is stored as given, with no check against Top, Center or Bottom. ToString
            // returns it unchanged.
            _name = name;
        }

        /// <summary>
        /// Gets/sets the vertical alignment is the top of the text frame.
        /// </summary>
        public static VerticalAlignmentType Top = new VerticalAlignmentType("Top");
        /// <summary>
        /// Gets/sets the vertical alignment is the center of the text frame.
        /// </summary>
        public static VerticalAlignmentType Center = new VerticalAlignmentType("Center");
        /// <summary>
        /// Gets/sets the vertical alignment is the bottom of the text frame.
        /// </summary>
        public static VerticalAlignmentType Bottom = new VerticalAlignmentType("Bottom");

        /// <summary>
        /// Returns a string object, representing this alignment type
        /// </summary>
        /// <returns>Returns the name of the alignment type</returns>
        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// There is no Equals override, so comparison is by reference: a new instance named "Top"
        /// is not equal to Top.
        /// </summary>
        private readonly string _name;
    }
}
