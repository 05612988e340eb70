using System;
using System.Drawing;

namespace Aspose.Rendering
{
	/// <summary>
	/// Represents an outline item
	/// </summary>
	[Serializable]
	internal sealed class GarmenixOutlineItem : GarmenixNode
	{
		#region private fields
		/// <summary>
		/// The origin is the only mutable field; level and title are fixed at construction.
		/// </summary>
		private PointF mOrigin = PointF.Empty;
		private readonly int mLevel;
		private readonly string mTitle;
		#endregion

		/// <summary>
		/// Initializes a new instance of the GarmenixOutlineItem class
		/// </summary>
		/// <param name="origin">origin</param>
		/// <param name="level">the level</param>
		/// <param name="title">the title</param>
		public GarmenixOutlineItem(PointF origin, int level, string title)
		{
			this.mOrigin = origin;
			this.mLevel = level;
			this.mTitle = title;
		}

		#region AbstractDcnItem implementation
		/// <summary>
		/// Visits self
		/// </summary>
		/// <param name="renderer">the renderer</param>
		public override void Accept(GarmenixRendererBase renderer)
		{
			// An outline item has no children and no matching end call, so only BeginOutline is
			// issued.
			renderer.BeginOutline(this);
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets or sets the origin
		/// </summary>
		public PointF Origin
		{
			get
			{
				return this.mOrigin;
			}
			set
			{
				this.mOrigin = value;
			}
		}

		/// <summary>
		/// Gets the level
		/// </summary>
		public int Level => this.mLevel;

		/// <summary>
		/// Gets the title
		/// </summary>
		public string Title => this.mTitle;
		#endregion
	}
}
