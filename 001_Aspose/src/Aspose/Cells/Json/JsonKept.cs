/*
 * Holds one Hashtable; the constructor replaces the initializer's instance.
 */
namespace Aspose.Cells.Json
{
	internal class JsonKept
	{
		internal System.Collections.Hashtable TypeMap = new System.Collections.Hashtable();

		internal JsonKept()
		{
			TypeMap = new System.Collections.Hashtable();
		}
	}
}
