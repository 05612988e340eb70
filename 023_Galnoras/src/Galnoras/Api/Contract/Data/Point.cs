using System.Runtime.Serialization;

namespace Galnoras.Api.Contract.Data
{
	/// <summary>
	/// Provides position information for the X and Y value pair
	/// </summary>
	[DataContract(Name = "point")]
    public struct Point
    {
		/// <summary>
		/// Constructs new instance of the object
		/// </summary>
		/// <param name="x">The x value</param>
		/// <param name="y">The y value</param>
		public Point(double x, double y)
			: this()
		{
			// The : this() call zeroes the backing fields first; without it the compiler rejects
			// setting auto-properties inside this struct constructor.
			X = x;
			Y = y;
		}

		/// <summary>
		/// Gets or sets the X axis Value
		/// </summary>
		[DataMember(Name = "x")]
		[System.Xml.Serialization.XmlElement("x")]
		public double X { get; set; }

		/// <summary>
		/// Gets or sets the Y axis Value
		/// </summary>
		[DataMember(Name = "y")]
		[System.Xml.Serialization.XmlElement("y")]
		public double Y { get; set; }
    }
}
