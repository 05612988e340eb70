using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Document cell info
    /// </summary>
    public class DocumentCell
    {
	    /// <summary>
	    /// Cell name
	    /// </summary>
	    public string Name { get; set; }

	    /// <summary>
	    /// Cell value
	    /// </summary>
	    public string Value { get; set; }

	    /// <summary>
	    /// Sheet index
	    /// </summary>
	    public int SheetNumber { get; set; }

	    /// <summary>
	    /// Column index
	    /// </summary>
	    public int Column { get; set; }

	    /// <summary>
	    /// Row index
	    /// </summary>
	    public int Row { get; set; }

	    /// <summary>
	    /// Cell width
	    /// </summary>
	    public float Width { get; set; }

	    /// <summary>
	    /// Cell height
	    /// </summary>
	    public float Height { get; set; }
    }
}
