/*
 * Holds mutable placement values for a style (left, top, depth and index) alongside a base index
 * and a ShapeIndex fixed at construction.
 */
namespace Aspose.Diagram
{
	internal sealed class StyleState
	{
		private int left;
		private int top;
		/// <summary>
		/// The -1 initializer is always overwritten, since the only constructor assigns this field
		/// and nothing else does.
		/// </summary>
		private int baseIndex = -1;
		private int index;
		private int depth;
		private ShapeIndex shapeIndex;
		internal Style DiagramStyle;
		public StyleState(int e, ShapeIndex f)
		{
			this.baseIndex = e;
			this.shapeIndex = f;
		}
		internal int ResolveIndex(Diagram e)
		{
			return 0;
		}
		internal void ApplyTo(Diagram e)
		{
			this.ResolveIndex(e);
		}
		internal int Index2()
		{
			return this.index;
		}
		internal void Index2(int e)
		{
			this.index = e;
		}
		internal int BaseIndex()
		{
			return this.baseIndex;
		}
		internal int Left2()
		{
			return this.left;
		}
		internal void Left2(int e)
		{
			this.left = e;
		}
		internal int Top2()
		{
			return this.top;
		}
		internal void Top2(int e)
		{
			this.top = e;
		}
		internal int Depth2()
		{
			return this.depth;
		}
		internal void Depth2(int e)
		{
			this.depth = e;
		}
	}
}
