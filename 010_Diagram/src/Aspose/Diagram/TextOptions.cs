/*
 * Holds text settings (size, alignment, bullet, decoration, angle and a ThemedShapeStyle brush)
 * and links them into a ParentContext hierarchy through the nested OptionsLink. CreateDefault
 * builds an unparented instance with preset values.
 */
using System.Drawing;

namespace Aspose.Diagram
{
	internal sealed class TextOptions
	{
		private ParentContext link;
		private SourceSheet alignment;
		private SourceStyle decoration;
		private SourceNode bullet;
		private int size;
		private ThemedShapeStyle brush;
		private int angle;

		public TextOptions(ParentContext parent)
		{
			// The link must exist before the brush, because the brush receives the link through
			// GetParent as its parent context.
			this.link = new TextOptions.OptionsLink(this, parent);
			this.brush = new ThemedShapeStyle(this.GetParent());
		}

		public int Size()
		{
			return this.size;
		}

		public void SetSize(int value)
		{
			this.size = value;
		}

		public SourceSheet Alignment()
		{
			return this.alignment;
		}

		public void SetAlignment(SourceSheet value)
		{
			this.alignment = value;
		}

		public ThemedShapeStyle Brush()
		{
			return this.brush;
		}

		public void SetBrush(ThemedShapeStyle value)
		{
			this.brush = value;
		}

		public SourceNode Bullet()
		{
			return this.bullet;
		}

		public void SetBullet(SourceNode value)
		{
			this.bullet = value;
		}

		public SourceStyle Decoration()
		{
			return this.decoration;
		}

		public void SetDecoration(SourceStyle value)
		{
			this.decoration = value;
		}

		public int Angle()
		{
			return this.angle;
		}

		public void SetAngle(int value)
		{
			this.angle = value;
		}

		public static TextOptions CreateDefault()
		{
			// The default options have a null parent, size 10000, default alignment and bullet, a
			// black fill and Rectangular decoration; the angle stays 0.
			TextOptions options = new TextOptions(null);

			options.SetSize(10000);

			options.SetAlignment(default(SourceSheet));

			options.SetBullet(default(SourceNode));

			options.Brush().SetFillColor(System.Drawing.Color.Black);

			options.SetDecoration(SourceStyle.Rectangular);

			return options;
		}

		internal bool IsHidden()
		{
			return false;
		}

		internal ParentContext GetParent()
		{
			return this.link;
		}

		internal string GetDefaultName()
		{
			return StringTable.GetString2(-231447215);
		}

		/// <summary>
		/// ParentContext named by the owner's GetDefaultName that keeps a back-reference to its
		/// TextOptions.
		/// </summary>
		internal sealed class OptionsLink : ParentContext
		{
			private TextOptions owner;

			internal OptionsLink(TextOptions owner, ParentContext parent) : base(owner.GetDefaultName(), parent)
			{
				this.owner = owner;
			}

			internal OptionsLink(TextOptions owner) : this(owner, null)
			{
			}
		}
	}
}
