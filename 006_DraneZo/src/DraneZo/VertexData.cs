/*
 * Sealed holder of fifteen internal float fields, Coord0 through Coord14, all zero on
 * construction. There is no array or indexer, so each field is accessed by its own name.
 */
namespace DraneZo
{
	internal sealed class VertexData
	{
		internal float Coord0;

		internal float Coord1;

		internal float Coord2;

		internal float Coord3;

		internal float Coord4;

		internal float Coord5;

		internal float Coord6;

		internal float Coord7;

		internal float Coord8;

		internal float Coord9;

		internal float Coord10;

		internal float Coord11;

		internal float Coord12;

		internal float Coord13;

		internal float Coord14;
	}
}
