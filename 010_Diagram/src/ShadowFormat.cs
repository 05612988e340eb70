/*
 * Holds at most one shadow effect for an owning shape format and translates between that effect
 * and named presets. The kind is derived from ActiveShadow, which is None when it is null, and
 * SetKind swaps in a fresh inner, outer or perspective object only when the kind really changes.
 * ComputePresetShadow reads a preset by matching the effect's fields against fixed rows and
 * reports Custom when none fits. ApplyPresetShadow writes the mirror rows. The Blur, Transparency,
 * Rotation and Scale setters check their range, create a default outer shadow if needed, and then
 * write through the effect.
 */
using Aspose.Diagram;

using System.Runtime.CompilerServices;

internal sealed class ShadowFormat
{
	/// <summary>
	/// Null means no shadow. Otherwise the effect's reported kind decides which Get*Data method
	/// casts it, so type and kind must agree.
	/// </summary>
	internal ShadowEffect	ActiveShadow;
	
	/// <summary>
	/// Flushed after a preset is applied and by EnsureShadow.
	/// </summary>
	internal ShapeFormat2	Owner;
	
	internal ShadowFormat(ShapeFormat2 owner)
	{
		this.Owner = owner;
		this.ActiveShadow = null;
	}
	
	/// <summary>
	/// When both sides report None, this returns true without touching either effect. Otherwise it
	/// compares by calling the effect's own method with other's effect.
	/// </summary>
	internal bool IsEquivalentTo(ShadowFormat other)
	{
		if (this.GetKind() != other.GetKind())
		{
			return false;
		}
		if (this.ActiveShadow == null)
		{
			return true;
		}
		return this.ActiveShadow.__n446586fae4ca482c3dfbc7f1(other.ActiveShadow);
	}
	
	internal ShadowKind GetKind()
	{
		if (this.ActiveShadow == null)
		{
			return ShadowKind.None;
		}
		return this.ActiveShadow.__n446586fae4ca482c3dfbc7f1();
	}
	
	/// <summary>
	/// Setting the current kind is a no-op, so the existing effect and its values survive. A real
	/// change discards the old effect. A value outside the four cases leaves ActiveShadow as it
	/// was.
	/// </summary>
	internal void SetKind(ShadowKind kind)
	{
		if (kind == this.GetKind())
		{
			return;
		}
		switch (kind)
		{
			case ShadowKind.None:
			{
				this.ActiveShadow = null;
				break;
			}
			
			case ShadowKind.Inner:
			{
				this.ActiveShadow = new InnerShadowData(this);
				break;
			}
			
			case ShadowKind.Outer:
			{
				this.ActiveShadow = new OuterShadowData(this);
				break;
			}
			
			case ShadowKind.Perspective:
			{
				this.ActiveShadow = new NamedNode2(this);
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns null instead of throwing when the kind differs, so callers must check before use.
	/// </summary>
	internal InnerShadowData GetInnerData()
	{
		if (this.GetKind() == ShadowKind.Inner)
		{
			return (InnerShadowData) this.ActiveShadow;
		}
		return null;
	}
	
	internal OuterShadowData GetOuterData()
	{
		if (this.GetKind() == ShadowKind.Outer)
		{
			return (OuterShadowData) this.ActiveShadow;
		}
		return null;
	}
	
	internal NamedNode2 GetPerspectiveData()
	{
		if (this.GetKind() == ShadowKind.Perspective)
		{
			return (NamedNode2) this.ActiveShadow;
		}
		return null;
	}
	
	public Aspose.Diagram.PresetShadowType GetPresetShadow()
	{
		return this.ComputePresetShadow();
	}
	
	public void SetPresetShadow(Aspose.Diagram.PresetShadowType type)
	{
		this.ApplyPresetShadow(type);
		this.Owner.Flush();
	}
	
	/// <summary>
	/// Rows are tried in order and the first full match wins. For example, an outer effect with
	/// blur 50800, distance 38100, direction 5400000, scales 100000, skews 0 and alignment Top
	/// gives OffsetBottom. The Perspective kind has no case here and always falls to Custom.
	/// </summary>
	private Aspose.Diagram.PresetShadowType ComputePresetShadow()
	{
		switch (this.GetKind())
		{
			case ShadowKind.None:
			{
				return Aspose.Diagram.PresetShadowType.NoShadow;
			}
			
			case ShadowKind.Outer:
			{
				OuterShadowData outer = (OuterShadowData) this.ActiveShadow;
				if (null != outer)
				{
					if (this.MatchesOuter(outer, 50800, 38100, 2700000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.TopLeft, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetDiagonalBottomRight;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 5400000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Top, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetBottom;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 8100000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.TopRight, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetDiagonalBottomLeft;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 0, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Left, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetRight;
					}
					if (this.MatchesOuter(outer, 63500, 0, 0, 102000, 102000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Center, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetCenter;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 10800000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Right, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetLeft;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 18900000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.BottomLeft, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetDiagonalTopRight;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 16200000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Bottom, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetTop;
					}
					if (this.MatchesOuter(outer, 50800, 38100, 13500000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.BottomRight, 40000))
					{
						return Aspose.Diagram.PresetShadowType.OffsetDiagonalTopLeft;
					}
					if (this.MatchesOuter(outer, 76200, 0, 13500000, 100000, 23000, 1200000, 0, Aspose.Diagram.RectangleAlignmentType.BottomRight, 20000))
					{
						return Aspose.Diagram.PresetShadowType.PerspectiveDiagonalUpperLeft;
					}
					if (this.MatchesOuter(outer, 76200, 0, 18900000, 100000, 23000, -1200000, 0, Aspose.Diagram.RectangleAlignmentType.BottomLeft, 20000))
					{
						return Aspose.Diagram.PresetShadowType.PerspectiveDiagonalUpperRight;
					}
					if (this.MatchesOuter(outer, 152400, 317500, 5400000, 90000, -19000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Bottom, 15000))
					{
						return Aspose.Diagram.PresetShadowType.Below;
					}
					if (this.MatchesOuter(outer, 76200, 12700, 8100000, 100000, -23000, 800400, 0, Aspose.Diagram.RectangleAlignmentType.BottomRight, 20000))
					{
						return Aspose.Diagram.PresetShadowType.PerspectiveDiagonalLowerLeft;
					}
					if (this.MatchesOuter(outer, 76200, 12700, 2700000, 100000, -23000, -800400, 0, Aspose.Diagram.RectangleAlignmentType.BottomLeft, 20000))
					{
						return Aspose.Diagram.PresetShadowType.PerspectiveDiagonalLowerRight;
					}
				}
				break;
			}
			
			case ShadowKind.Inner:
			{
				InnerShadowData inner = (InnerShadowData) this.ActiveShadow;
				if (null != inner)
				{
					if (this.MatchesInner(inner, 63500, 50800, 13500000))
					{
						return Aspose.Diagram.PresetShadowType.InsideDiagonalTopLeft;
					}
					if (this.MatchesInner(inner, 63500, 50800, 16200000))
					{
						return Aspose.Diagram.PresetShadowType.InsideTop;
					}
					if (this.MatchesInner(inner, 63500, 50800, 18900000))
					{
						return Aspose.Diagram.PresetShadowType.InsideDiagonalTopRight;
					}
					if (this.MatchesInner(inner, 63500, 50800, 10800000))
					{
						return Aspose.Diagram.PresetShadowType.InsideLeft;
					}
					// InsideCenter and InsideRight both have direction 0. Blur 114300 with
					// distance 0 tells InsideCenter apart from InsideRight's 63500 and 50800.
					if (this.MatchesInner(inner, 114300, 0, 0))
					{
						return Aspose.Diagram.PresetShadowType.InsideCenter;
					}
					if (this.MatchesInner(inner, 63500, 50800, 0))
					{
						return Aspose.Diagram.PresetShadowType.InsideRight;
					}
					if (this.MatchesInner(inner, 63500, 50800, 8100000))
					{
						return Aspose.Diagram.PresetShadowType.InsideDiagonalBottomLeft;
					}
					if (this.MatchesInner(inner, 63500, 50800, 5400000))
					{
						return Aspose.Diagram.PresetShadowType.InsideBottom;
					}
					if (this.MatchesInner(inner, 63500, 50800, 2700000))
					{
						return Aspose.Diagram.PresetShadowType.InsideDiagonalBottomRight;
					}
				}
				break;
			}
		}
		// Reached for the Perspective kind and for any inner or outer setting that matches no row.
		return Aspose.Diagram.PresetShadowType.Custom;
	}
	
	/// <summary>
	/// NoShadow clears the effect, and Custom returns with nothing changed. Every other preset
	/// switches the kind first and then overwrites only the listed fields. When the kind is already
	/// right, the effect object is reused, so its other values, such as its color, carry over. An
	/// unlisted value changes nothing.
	/// </summary>
	private void ApplyPresetShadow(Aspose.Diagram.PresetShadowType type)
	{
		if (type == Aspose.Diagram.PresetShadowType.NoShadow)
		{
			this.ActiveShadow = null;
			return;
		}
		else if (type == Aspose.Diagram.PresetShadowType.Custom)
		{
			return;
		}
		switch (type)
		{
			case Aspose.Diagram.PresetShadowType.OffsetDiagonalBottomRight:
			{
				this.SetOuterShadow(50800, 38100, 2700000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.TopLeft, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetBottom:
			{
				this.SetOuterShadow(50800, 38100, 5400000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Top, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetDiagonalBottomLeft:
			{
				this.SetOuterShadow(50800, 38100, 8100000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.TopRight, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetRight:
			{
				this.SetOuterShadow(50800, 38100, 0, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Left, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetCenter:
			{
				this.SetOuterShadow(63500, 0, 0, 102000, 102000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Center, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetLeft:
			{
				this.SetOuterShadow(50800, 38100, 10800000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Right, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetDiagonalTopRight:
			{
				this.SetOuterShadow(50800, 38100, 18900000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.BottomLeft, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetTop:
			{
				this.SetOuterShadow(50800, 38100, 16200000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Bottom, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.OffsetDiagonalTopLeft:
			{
				this.SetOuterShadow(50800, 38100, 13500000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.BottomRight, 40000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideDiagonalTopLeft:
			{
				this.SetInnerShadow(63500, 50800, 13500000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideTop:
			{
				this.SetInnerShadow(63500, 50800, 16200000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideDiagonalTopRight:
			{
				this.SetInnerShadow(63500, 50800, 18900000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideLeft:
			{
				this.SetInnerShadow(63500, 50800, 10800000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideCenter:
			{
				// The only preset that passes an explicit fourth argument, -1. The three-argument
				// overload supplies 50000.
				this.SetInnerShadow(114300, 0, 0, -1);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideRight:
			{
				this.SetInnerShadow(63500, 50800, 0);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideDiagonalBottomLeft:
			{
				this.SetInnerShadow(63500, 50800, 8100000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideBottom:
			{
				this.SetInnerShadow(63500, 50800, 5400000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.InsideDiagonalBottomRight:
			{
				this.SetInnerShadow(63500, 50800, 2700000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.PerspectiveDiagonalUpperLeft:
			{
				this.SetOuterShadow(76200, 0, 13500000, 100000, 23000, 1200000, 0, Aspose.Diagram.RectangleAlignmentType.BottomRight, 20000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.PerspectiveDiagonalUpperRight:
			{
				this.SetOuterShadow(76200, 0, 18900000, 100000, 23000, -1200000, 0, Aspose.Diagram.RectangleAlignmentType.BottomLeft, 20000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.Below:
			{
				this.SetOuterShadow(152400, 317500, 5400000, 90000, -19000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Bottom, 15000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.PerspectiveDiagonalLowerLeft:
			{
				this.SetOuterShadow(76200, 12700, 8100000, 100000, -23000, 800400, 0, Aspose.Diagram.RectangleAlignmentType.BottomRight, 20000);
				break;
			}
			
			case Aspose.Diagram.PresetShadowType.PerspectiveDiagonalLowerRight:
			{
				this.SetOuterShadow(76200, 12700, 2700000, 100000, -23000, -800400, 0, Aspose.Diagram.RectangleAlignmentType.BottomLeft, 20000);
				break;
			}
		}
	}
	
	private void SetInnerShadow(int blurRadius, int distance, int direction)
	{
		this.SetInnerShadow(blurRadius, distance, direction, 50000);
	}
	
	/// <summary>
	/// SetKind runs first so GetInnerData cannot return null. Then blur, distance and direction are
	/// written into vig, leg and lef; every other inner field keeps its previous value.
	/// </summary>
	private void SetInnerShadow(int blurRadius, int distance, int direction, int alpha)
	{
		this.SetKind(ShadowKind.Inner);
		InnerShadowData inner = this.GetInnerData();
		inner.vig = blurRadius;
		inner.leg = distance;
		inner.lef = direction;
	}
	
	/// <summary>
	/// SetKind to Outer first guarantees a non-null OuterShadowData. The geometry and alignment are
	/// then written, and ikj is reset to false.
	/// </summary>
	private void SetOuterShadow(int blurRadius, int distance, int direction, int scaleX, int scaleY, int skewX, int skewY, Aspose.Diagram.RectangleAlignmentType alignment, int alpha)
	{
		this.SetKind(ShadowKind.Outer);
		OuterShadowData outer = this.GetOuterData();
		outer.ikf = blurRadius;
		outer.leg = distance;
		outer.lef = direction;
		outer.iko(scaleX);
		outer.ikq(scaleY);
		outer.ikm(skewX);
		outer.ikn(skewY);
		outer.ikm(alignment);
		outer.ikj = false;
	}
	
	/// <summary>
	/// Besides the geometry, a match also needs ikp() to be false and a non-null color lee whose
	/// ToArgb() is 0.
	/// </summary>
	private bool MatchesOuter(OuterShadowData outer, int blurRadius, int distance, int direction, int scaleX, int scaleY, int skewX, int skewY, Aspose.Diagram.RectangleAlignmentType alignment, int alpha)
	{
		if (outer.ikf != blurRadius || outer.leg != distance || outer.lef != direction || outer.ikq() != scaleX || outer.ikr() != scaleY || outer.ikn() != skewX || outer.iko() != skewY || outer.ikm() != alignment || outer.ikp())
		{
			return false;
		}
		ArgbColor color = outer.lee;
		if (color == null || color.ToArgb() != 0)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Only blur, distance and direction are compared against the row, followed by a check on the
	/// color lee.
	/// </summary>
	private bool MatchesInner(InnerShadowData inner, int blurRadius, int distance, int direction)
	{
		if (inner.vig != blurRadius || inner.leg != distance || inner.lef != direction)
		{
			return false;
		}
		ArgbColor color = inner.lee;
		if (color == null || color.Alpha() == 50000)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Gives the property setters an effect to write into. With no shadow, it creates an outer one
	/// with blur and distance 50800, direction 5400000 and Center alignment. Owner.Flush runs here,
	/// before the caller writes its own value.
	/// </summary>
	private void EnsureShadow()
	{
		if (this.GetKind() == ShadowKind.None)
		{
			this.SetOuterShadow(50800, 50800, 5400000, 100000, 100000, 0, 0, Aspose.Diagram.RectangleAlignmentType.Center, 43);
		}
		this.Owner.Flush();
	}
	
	[ConditionalWrite(true)]
	public double Blur
	{
		get
		{
			// Reports 0 without creating a shadow when none exists.
			if (this.ActiveShadow != null)
			{
				return this.ActiveShadow.__nf0b74f278e2644407b0874b4();
			}
			return 0;
		}
		
		set
		{
			// Accepts 0 to 2 inclusive. The range check comes before EnsureShadow, so a rejected
			// value creates no shadow and leaves the owner untouched.
			if (value < 0 || value > 2)
			{
				throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231292778));
			}
			this.EnsureShadow();
			this.ActiveShadow.__nbf55c6e1549db4de624f1af9(value);
		}
		
	}
	
	[ConditionalWrite(true)]
	public double Transparency
	{
		get
		{
			if (this.ActiveShadow != null)
			{
				ShadowEffect effect = this.ActiveShadow;
				return effect.__nbf55c6e1549db4de624f1af9();
			}
			return 0;
		}
		
		set
		{
			// Accepts 0 to 100 inclusive, checked before any shadow is created.
			if (value < 0 || value > 100)
			{
				throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231276686));
			}
			this.EnsureShadow();
			ShadowEffect effect = this.ActiveShadow;
			effect.__n7caa7d1abd0b93b354b15582(value);
		}
		
	}
	
	///
	/// <summary>* The angle, in degrees, that the "light source" that creates this shadow would 
	/// make relative to the shape with which the shadow is associated.
	/// </summary>
	///
	/// <value> The light source angle of the shadow.</value>
	[ConditionalWrite(true)]
	public double Rotation
	{
		get
		{
			if (this.ActiveShadow != null)
			{
				return this.ActiveShadow.leh();
			}
			return 0;
		}
		
		set
		{
			// Accepts 0 to 359.9 inclusive, so 360 is rejected rather than wrapped to 0.
			if (value < 0 || value > 359.9d)
			{
				throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231276757));
			}
			this.EnsureShadow();
			this.ActiveShadow.lei(value);
		}
		
	}
	
	///
	/// <summary>* Gets or sets the scale of the shadow.
	/// </summary>
	///
	/// <value> The scale of the shadow.</value>
	[ConditionalWrite(true)]
	public double Scale
	{
		get
		{
			if (this.ActiveShadow != null)
			{
				return this.ActiveShadow.lej();
			}
			return 0;
		}
		
		set
		{
			// Accepts 0 to 200 inclusive, checked before any shadow is created.
			if (value < 0 || value > 200)
			{
				throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231276776));
			}
			this.EnsureShadow();
			this.ActiveShadow.leh(value);
		}
		
	}
}
