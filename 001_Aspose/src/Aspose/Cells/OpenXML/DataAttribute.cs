/*
 * Pairs a name with a value; the constructor stores both as given.
 */
namespace Aspose.Cells.OpenXML
{
	internal class DataAttribute
	{
		internal string Name = null;

		internal string Value = null;

		internal DataAttribute(string name, string value)
		{
			this.Name = name;
			this.Value = value;
		}
	}
}
