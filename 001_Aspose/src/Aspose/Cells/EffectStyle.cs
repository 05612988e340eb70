/*
 * Abstract disposable base for a marker style; subclasses fill in its fill store, line layout,
 * index and marker kind. A kindMode of None forces the reported kind to None, which makes the
 * style inactive, and IsEqualTo uses that state to decide how much to compare. Dispose disposes
 * the store once, while the finalizer only marks the object disposed.
 */
using System;
using System.Diagnostics;
namespace Aspose.Cells
{
internal abstract class EffectStyle : IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected LineFormatBase store;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected LineStyle layout;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected int index;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected MarkerShape kind;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		protected object tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool disposed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected ChartLayoutOption kindMode = ChartLayoutOption.Automatic;

		protected EffectStyle()
		{
		}

		public LineFormatBase GetStore()
		{
			return this.store;
		}

		public LineStyle GetLayout()
		{
			return this.layout;
		}

		public int GetIndex()
		{
			return this.index;
		}

		public void SetIndex(int value)
		{
			this.index = value;
		}

		public MarkerShape GetKind()
		{
			// None mode hides the stored kind without changing it.
			if (this.kindMode == ChartLayoutOption.None)
			{
				return MarkerShape.None;
			}
			return this.kind;
		}

		public void SetKind(MarkerShape value)
		{
			this.kind = value;
		}

		internal bool IsActive()
		{
			if (this.GetKind() == MarkerShape.None)
			{
				return false;
			}
			return true;
		}

		internal bool IsEqualTo(EffectStyle other)
		{
			// Two inactive styles are equal whatever their other fields hold; when both are
			// active, kind, store fill, layout and index must all match, and this store and layout
			// must not be null.
			if (this.IsActive() != other.IsActive())
			{
				return false;
			}
			if (this.IsActive())
			{
				if (this.GetKind() != other.GetKind())
				{
					return false;
				}
				if (!this.store.IsSameFillAs(other.GetStore()))
				{
					return false;
				}
				if (!this.layout.IsSameAs(other.GetLayout()))
				{
					return false;
				}
				if (this.GetKind() != other.GetKind())
				{
					return false;
				}
				if (this.GetIndex() != other.GetIndex())
				{
					return false;
				}
			}
			return true;
		}

		~EffectStyle()
		{
			this.ReleaseResources(false);
		}

		public void Dispose()
		{
			this.ReleaseResources(true);
			System.GC.SuppressFinalize(this);
		}

		protected virtual void ReleaseResources(bool disposing)
		{
			if (!this.disposed)
			{
				// The store is disposed only through Dispose, not from the finalizer, and the
				// disposed flag makes later calls do nothing.
				if (disposing && this.store != null)
				{
					this.store.Dispose();
				}
				this.disposed = true;
			}
		}
	}
}
