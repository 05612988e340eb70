/*
 * Mutable holder for a width, a dqk parent, an offset and an index, reachable both through public
 * fields and through get/set methods.
 */
using System;

namespace DraneZo
{
	internal sealed class LayoutItem
	{
		public int Width;

		public dqk Parent;

		public int Offset;

		public int Index;

		/// <summary>
		/// Only parent and width are stored: source and value1 to value5 are ignored, Index starts
		/// at 0 and Offset keeps its default of 0.
		/// </summary>
		public LayoutItem(aame source, dqk parent, int value1, int value2, int value3, int value4, int value5, int width)
		{
			this.Index = 0;
			this.Parent = parent;
			this.Width = width;
		}

		public int GetIndex()
		{
			return this.Index;
		}

		public void SetWidth(int value)
		{
			this.Width = value;
		}

		public void SetIndex(int value)
		{
			this.Index = value;
		}

		public void SetOffset(int value)
		{
			this.Offset = value;
		}

		public int GetWidth()
		{
			return this.Width;
		}

		public dqk GetParent()
		{
			return this.Parent;
		}

		public int GetOffset()
		{
			return this.Offset;
		}
	}
}
