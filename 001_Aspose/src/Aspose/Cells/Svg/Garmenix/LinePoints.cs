/*
 * Collects polyline vertices as a flat x,y sequence in a hashtable keyed by position and copies
 * them into a polyline segment.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class LinePoints
	{
		private readonly System.Collections.Hashtable pointCoordinates = new System.Collections.Hashtable();
		private int counter;

		/// <summary>
		/// Four values make two points.
		/// </summary>
		public bool CanBuildPolyLine => pointCoordinates.Count >= 4;

	    public bool IsEmpty => counter == 0;

	    public void Clear()
		{
			pointCoordinates.Clear();
			counter = 0;
		}
		public bool AddPoint(float x, float y)
		{
			// Only an immediate repeat is dropped, returning false; the same point after a
			// different one is kept.
			if (counter == 0 || (float)pointCoordinates[counter - 2] != x || (float)pointCoordinates[counter - 1] != y)
			{
				pointCoordinates.Add(counter++, x);
				pointCoordinates.Add(counter++, y);
				return true;
			}
			return false;
		}

		public Aspose.Cells.Internal.Rendering.GarmenixPolyLineSegment BuildPolyLine()
		{
			float[] coords = new float[counter];
			int i = 0;
			for (; i < counter; i++)
			{
				coords[i] = (float)pointCoordinates[i];
			}
			return new Aspose.Cells.Internal.Rendering.GarmenixPolyLineSegment(coords);
		}

		/// <summary>
		/// LastXPos and LastYPos throw when IsEmpty, because key counter - 2 then holds no value.
		/// </summary>
		public float LastXPos => (float)pointCoordinates[counter - 2];

	    public float LastYPos => (float)pointCoordinates[counter - 1];
	}
}
