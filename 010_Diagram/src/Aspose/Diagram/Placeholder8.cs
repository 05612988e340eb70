/*
 * Class with only an empty constructor and no state.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal sealed class Placeholder8
	{
		#region constructor

		public Placeholder8()
		{
		}
		#endregion

	}
}
