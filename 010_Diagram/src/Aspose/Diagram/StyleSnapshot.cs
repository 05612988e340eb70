/*
 * Holds two ShapeInfo references, a name, an index and an ArrowStyle kind behind get/set pairs.
 * Clone returns a new snapshot with the same five values. Clone copies references rather than
 * ShapeInfo objects, so the clone and the original share both ShapeInfo instances, and changes
 * made through one are seen by the other.
 */
using System;
using System.Diagnostics;

namespace Aspose.Diagram
{
	internal sealed class StyleSnapshot : ICloneable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ShapeInfo primary;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ShapeInfo secondary;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int index;
		/// <summary>
		/// The kind starts as ArrowStyle.Undefined, while the other fields start as null or zero.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ArrowStyle kind = ArrowStyle.Undefined;
		public StyleSnapshot()
		{
		}

		public ShapeInfo GetPrimary()
		{
			return this.primary;
		}

		public void SetPrimary(ShapeInfo value)
		{
			this.primary = value;
		}

		public ShapeInfo GetSecondary()
		{
			return this.secondary;
		}

		public void SetSecondary(ShapeInfo value)
		{
			this.secondary = value;
		}

		public ArrowStyle GetKind()
		{
			return this.kind;
		}

		public void SetKind(ArrowStyle value)
		{
			this.kind = value;
		}

		public string GetName()
		{
			return this.name;
		}

		public void SetName(string value)
		{
			this.name = value;
		}

		public int GetIndex()
		{
			return this.index;
		}

		public void SetIndex(int value)
		{
			this.index = value;
		}

		public object Clone()
		{
			StyleSnapshot copy = new StyleSnapshot();
			copy.SetPrimary(this.GetPrimary());
			copy.SetSecondary(this.GetSecondary());
			copy.SetKind(this.GetKind());
			copy.SetName(this.GetName());
			copy.SetIndex(this.GetIndex());
			return copy;
		}
	}
}
