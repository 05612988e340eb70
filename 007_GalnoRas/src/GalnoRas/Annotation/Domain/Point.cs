using System.Drawing;
using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain
{
	/// <summary>
	/// Coordinates of a point on the page.
	/// </summary>
	public struct Point
	{
		/// <summary>
		/// Chaining to this() assigns every backing field first, which C# requires before a struct
		/// constructor may set auto-properties.
		/// </summary>
		public Point(double x, double y)
			: this()
		{
			this.X = x;
			this.Y = y;
		}

        /// <summary>
        /// X coordinate of the point.
        /// </summary>
        [XmlElement("x")]
		public double X { 
			get;
			set; }

        /// <summary>
        /// Y coordinate of the point.
        /// </summary>
        [XmlElement("y")]
        public double Y { 
			get; 
			set; }
	}
}
