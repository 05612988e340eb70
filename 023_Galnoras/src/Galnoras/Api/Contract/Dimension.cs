using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Provides width and height information about resource
	/// </summary>
	public struct Dimension
    {
		/// <summary>
		/// The image width
		/// </summary>
        [DataMember(Name = "width")]
        [System.Xml.Serialization.XmlElement("width")]
        public int Width;

		/// <summary>
		/// The image height
		/// </summary>
        [DataMember(Name = "height")]
        [System.Xml.Serialization.XmlElement("height")]
        public int Height;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dimension"/> struct
		/// </summary>
		/// <param name="width">The image width.</param>
		/// <param name="height">The image height.</param>
        public Dimension(int width, int height)
        {
			// A struct constructor must assign every field before returning, so both Width and
			// Height are set here; removing either assignment fails compilation.
			Width = width;
			Height = height;
        }
    }
}
