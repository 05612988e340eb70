using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Determines vertical alignment for text located in single row or column
    /// </summary>
    [Obsolete("Use DraneZo.VerticalAlignment type")]
    public sealed class VerticalAlignmentType
    {
        /// <summary>
        /// Specifies that when object is located strictly vertically, text must be located at top side of object.
        /// For row locates at left side, for column locates at up side.
        /// </summary>
        public static VerticalAlignmentType Top = new VerticalAlignmentType("top");

        /// <summary>
        /// Specifies that when object is located strictly vertically, text must be located at center of object.
        /// Any object has center.
        /// </summary>
        public static VerticalAlignmentType Center = new VerticalAlignmentType("center");

        /// <summary>
        /// Specifies that when object is located strictly vertically, text must be located at bottom of object.
        /// For rows are located at right side, for columns are located at down side.
        /// </summary>
        public static VerticalAlignmentType Bottom = new VerticalAlignmentType("bottom");

        /// <summary>
        /// Equals is not overridden, so two instances with the same name are equal only if they are
        /// the same reference.
        /// </summary>
        private string name;
        /// <summary>
        /// Creates instanse of this object
        /// </summary>
        /// <param name="name">Name of the object</param>
        public VerticalAlignmentType(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        public override string ToString()
        {
            // Returns the constructor's name unchanged, e.g. "top" for Top.
            return this.name;
        }
    }
}
