/*
 * Holds the settings of a line annotation: two end points, a line style, a start and an end marker
 * style, and caption placement flags and offsets. The constructor tags the instance as a line
 * annotation, and every other member only stores and returns a value.
 */
using System;

namespace DraneZo.Generator
{
    [Obsolete("DraneZo.Generator namespace is obsolete", false)]
    public class LineAnnot : Annotation
    {
        private float posLeftX;
        private float posLeftY;
        private float posRightX;
        private float posRightY;
        /// <summary>
        /// Stays null until LineStyle is assigned, because no default is created here.
        /// </summary>
        private GraphInfo lineStyle;
        private bool showCaption = false;
        private bool isCaptionTop = false;
        private bool isCaptionInLine = false;
        private int captionOffsetX = 0;
        private int captionOffsetY = 0;

        /// <summary>
        /// Both end markers default to None, so a new line is drawn plain until a style is chosen.
        /// </summary>
        private LineSideStyle lineStartStyle = LineSideStyle.None;
        private LineSideStyle lineEndStyle = LineSideStyle.None;

        public LineAnnot()
        {
            // Marks the instance as a line annotation through the inherited AnnotationType, so
            // code handling the Annotation base type can tell it apart.
            this.AnnotationType = AnnotationType.Line;
        }

        /// <summary>
        /// The four coordinates are stored as given, with no check on their range or on which end
        /// point is left of the other.
        /// </summary>
        public float PosLeftX
        {
            get { return posLeftX; }
            set { this.posLeftX = value; }
        }
        public float PosLeftY
        {
            get { return posLeftY; }
            set { this.posLeftY = value; }
        }
        public float PosRightX
        {
            get { return posRightX; }
            set { this.posRightX = value; }
        }
        public float PosRightY
        {
            get { return posRightY; }
            set { this.posRightY = value; }
        }
        public GraphInfo LineStyle
        {
            get { return lineStyle; }
            set { this.lineStyle = value; }
        }
        public LineSideStyle LineStartStyle
        {
            get { return lineStartStyle; }
            set {this.lineStartStyle = value; }
        }

        public LineSideStyle LineEndStyle
        {
            get { return lineEndStyle; }
            set { this.lineEndStyle = value; }
        }

        public bool ShowCaption
        {
            get { return showCaption; }
            set { this.showCaption = value; }
        }
        public bool IsCaptionTop
        {
            get { return isCaptionTop; }
            set { this.isCaptionTop = value; }
        }
        public bool IsCaptionInLine
        {
            get { return isCaptionInLine; }
            set { this.isCaptionInLine = value; }
        }

        /// <summary>
        /// Caption offsets start at 0 and accept negative values, since no setter checks its input.
        /// </summary>
        public int CaptionOffsetX
        {
            get { return captionOffsetX; }
            set { this.captionOffsetX = value; }
        }
        public int CaptionOffsetY
        {
            get { return captionOffsetY; }
            set { this.captionOffsetY = value; }
        }

    }
}
