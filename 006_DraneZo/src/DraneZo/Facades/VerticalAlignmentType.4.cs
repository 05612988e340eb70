/*
 * An enum-like type with three shared instances whose only state is the name that ToString
 * returns. It does not override Equals, so two instances built from the same name still compare as
 * different objects.
 */
using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Obsolete type was left for compatibility. Use DraneZo.VerticalAlignment enum instead.
    /// </summary>
    [Obsolete("Use DraneZo.VerticalAlignment type")]
    public sealed class VerticalAlignmentType
    {
        private string name;
        public VerticalAlignmentType(string name)
        {
            this.name = name;
        }

        public static VerticalAlignmentType Top = new VerticalAlignmentType("Top");
        public static VerticalAlignmentType Center = new VerticalAlignmentType("Center");
        public static VerticalAlignmentType Bottom = new VerticalAlignmentType("Bottom");

        public override string ToString()
        {
            return name;
        }
    }
}
