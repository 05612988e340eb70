/*
 * Pairs a path command type with a hashtable of its points and a second hashtable, empty at start,
 * for calculated points; the parameterless constructor leaves the type None.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class SvgPathCommand
	{
		internal PathCommand pathCommandType = PathCommand.None;
		internal System.Collections.Hashtable pathPoints = new System.Collections.Hashtable();
		internal System.Collections.Hashtable pathPointsCalculated = new System.Collections.Hashtable();

		public SvgPathCommand(PathCommand commandType, System.Collections.Hashtable points)
		{
			pathCommandType = commandType;
			pathPoints = points;
		}

		public SvgPathCommand()
		{
		}
	}
}
