using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Represents dimensions of a field.
    /// </summary>
    [DataContract(Name = "fieldDimension")]
    public struct FieldDimension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldDimension"/> struct.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public FieldDimension(int width, int height) : this()
        {
            // Chaining to this() zero-initializes the struct first. Without it the C# compiler
            // rejects assigning auto-properties in a struct constructor, because their backing
            // fields are not yet definitely assigned.
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [DataMember(Name = "width")]
        [XmlElement("width")]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [DataMember(Name = "height")]
        [XmlElement("height")]
        public int Height { get; set; }
    }
}
