/*
 * Holds a shape's line, glow, shadow and fill effect settings plus an integer index, and the
 * Ensure methods create each part on demand. IsEmpty tells whether any setting is in effect, and
 * IsSameAs compares two instances part by part. An index of -1, set by the constructor, means no
 * index.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class ShapeFormat2
	{
		internal string Label;
		internal object Source;
		private ParentContext container;
		private LineFormat line;
		private Aspose.Diagram.GlowEffect glow;
		internal ShadowFormat Shadow;
		internal ReflectionSettings Fill;
		private int index;

		internal ShapeFormat2(object source)
		{
			this.Source = source;
			this.index = -1;
		}

		internal ParentContext Container()
		{
			return this.container;
		}

		/// <summary>
		/// Empty means no line, no shadow of a non-default kind, no fill or a fill of effect type
		/// 0, an index still at -1, and no glow or one whose adwu() is false. If any one of these
		/// fails, the format is not empty.
		/// </summary>
		internal bool IsEmpty()
		{
			if (this.line == null && !this.HasShadow() && (this.Fill == null || (int)this.Fill.GetEffectType() == 0))
			{
				if (this.index == -1)
				{
					if (this.glow == null || !this.glow.adwu())
					{
						return true;
					}
				}
			}
			return false;
		}

		internal LineFormat EnsureLine()
		{
			if (this.line == null)
			{
				this.line = new LineFormat();
			}
			return this.line;
		}

		internal void SetLine(LineFormat value)
		{
			this.line = value;
		}

		internal LineFormat Line()
		{
			return this.line;
		}

		internal Aspose.Diagram.GlowEffect EnsureGlow()
		{
			if (this.glow == null)
			{
				this.glow = new Aspose.Diagram.GlowEffect(this);
			}
			return this.glow;
		}

		internal void SetGlow(Aspose.Diagram.GlowEffect value)
		{
			this.glow = value;
		}

		internal Aspose.Diagram.GlowEffect Glow()
		{
			return this.glow;
		}

		internal void ClearShadow()
		{
			this.Shadow = null;
		}

		internal ShadowFormat EnsureShadow()
		{
			if (this.Shadow == null)
			{
				this.Shadow = new ShadowFormat(this);
			}
			return this.Shadow;
		}

		/// <summary>
		/// A shadow object whose kind is the default ShadowKind counts as no shadow.
		/// </summary>
		public bool HasShadow()
		{
			if (this.Shadow == null)
			{
				return false;
			}
			return !(this.Shadow.GetKind() == default(ShadowKind));
		}

		internal void Flush()
		{
		}

		internal void Release()
		{
		}

		internal ReflectionSettings EnsureFill()
		{
			if (this.Fill == null)
			{
				this.Fill = new ReflectionSettings();
			}
			return this.Fill;
		}

		internal void SetFill(ReflectionSettings value)
		{
			this.Fill = value;
		}

		internal int Index()
		{
			return this.index;
		}

		internal void SetIndex(int value)
		{
			this.index = value;
		}

		public double IndexValue()
		{
			// The stored integer holds DateConstants2.EmuPerPoint units per point. The setter
			// multiplies and truncates toward zero, so a round trip can lose the fraction.
			return this.index / DateConstants2.EmuPerPoint;
		}

		public void SetIndexValue(double value)
		{
			this.index = (int)(value * DateConstants2.EmuPerPoint);
		}

		internal bool IsSameAs(ShapeFormat2 other)
		{
			// Each part follows the same rule: both null passes, exactly one null fails, and both
			// present uses that part's own comparison. So an allocated shadow of default kind
			// differs from no shadow here, although IsEmpty ignores it.
			if (this.line != null || other.line != null)
			{
				if (this.line != null && other.line != null)
				{
					if (!this.line.kkd(other.line))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.glow != null || other.glow != null)
			{
				if (this.glow != null && other.glow != null)
				{
					if (!this.glow.adwu(other.glow))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.Shadow != null || other.Shadow != null)
			{
				if (this.Shadow != null && other.Shadow != null)
				{
					if (!this.Shadow.IsEquivalentTo(other.Shadow))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.Fill != null || other.Fill != null)
			{
				if (this.Fill != null && other.Fill != null)
				{
					if (!this.Fill.EqualsSettings(other.Fill))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			if (this.index != other.index)
			{
				return false;
			}
			return true;
		}
	}
}
