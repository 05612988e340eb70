/*
 * Wraps child nodes in a renderer group, visiting them between BeginGroup and EndGroup, and
 * carries an untyped tag.
 */
using System;
namespace Aspose.Rendering
{
	/// <summary>
	/// Represents a group of GarmenixNode. Extends the GarmenixCompositeNode.
	/// </summary>
	[Serializable]
	internal sealed class GarmenixGroup : GarmenixCompositeNode
	{
		private object mTag;

		public GarmenixGroup()
			: base()
		{
		}

		public override void Accept(GarmenixRendererBase renderer)
		{
			// A false result skips all children and EndGroup.
			if (renderer.BeginGroup(this))
			{
				base.Accept(renderer);
				renderer.EndGroup(this);
			}
		}

		public object Tag
		{
			get
			{
				return this.mTag;
			}
			set
			{
				this.mTag = value;
			}
		}
	}
}
