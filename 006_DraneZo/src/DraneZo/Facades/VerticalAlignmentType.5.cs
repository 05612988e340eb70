using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the vertical alignment type.
    /// </summary>
    [Obsolete("Use DraneZo.VerticalAlignment type")]
    public sealed class VerticalAlignmentType
    {
        /// <summary>
        /// Equality is not overridden, so two instances with the same name compare unequal. Compare
        /// against the static fields or against ToString().
        /// </summary>
        private string _name;

        /// <summary>
        /// Represents the top alignment.
        /// </summary>
        public static VerticalAlignmentType Top = new VerticalAlignmentType(StringTable.GetString(-701817554));

        /// <summary>
        /// Represents the center alignment.
        /// </summary>
        public static VerticalAlignmentType Center = new VerticalAlignmentType(StringTable.GetString(-701776422));

        /// <summary>
        /// Represents the bottom alignment.
        /// </summary>
        public static VerticalAlignmentType Bottom = new VerticalAlignmentType(StringTable.GetString(-701804655));

        /// <summary>
        /// Creates a new instance of the specified VerticalAlignmentType object.
        /// </summary>
        /// <param name="name">The name of the vertical alignment type.</param>
        public VerticalAlignmentType(string name)
        {
            // The name is stored as given. It is not checked against the three predefined values.
            _name = name;
        }

        /// <summary>
        /// Output the specified VerticalAlignmentType as a string.
        /// </summary>
        /// <returns>String description of vertical alignment type.</returns>
        public override string ToString()
        {
            return _name;
        }
    }
}
