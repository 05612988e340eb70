using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain
{
    /// <summary>
    /// Describes position of a rectangle.
    /// </summary>
    public struct Rectangle
    {
        /// <summary>
        /// Chains to this() for the same struct rule as Point; takes float, while Point uses
        /// double.
        /// </summary>
        public Rectangle(float x, float y, float width, float height)
            : this()
        {
            this.X = x;
            this.Y = y;
            // Width and height are stored as given, with no check for zero or negative values.
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// X coordinate of the top left corner of the rectangle.
        /// </summary>
        [XmlElement("x")]
        public float X { 
            get; 
            set; }

        /// <summary>
        /// Y coordinate of the top left corner of the rectangle.
        /// </summary>
        [XmlElement("y")]
        public float Y { 
            get;
            set; }

        /// <summary>
        /// Rectangle width.
        /// </summary>
        [XmlElement("width")]
        public float Width { 
            get;
            set; }

        /// <summary>
        /// Rectangle height.
        /// </summary>
        [XmlElement("height")]
        public float Height { 
            get;
            set; }
    }
}
