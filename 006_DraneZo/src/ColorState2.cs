/*
 * Holds three per-component ranges (X, Y, Z), a pending three-component value, an Emitter item
 * sequence and a current Color. Other settings are plain get/set pairs. CommitPending clamps the
 * pending components into their ranges and writes them into Emitter, but only while Visible is
 * false. SetEmitter switches Visible according to the emitter's type. SelectIndex reads an item
 * back from Emitter as the current Color. Clone copies arrays, Bounds, Children and Color into
 * fresh instances, and Equals and GetHashCode compare only Anchor and Emitter when both states are
 * visible.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ColorState2
{
	internal RecordKind Source;

	internal ItemSequence4 Emitter;

	internal PixelFormat3 Anchor;

	internal float MinX;

	/// <summary>
	/// With MinX defaulting to 0, each component's default clamp range is 0 to 255; MaxY and MaxZ
	/// follow the same pattern.
	/// </summary>
	internal float MaxX = 255f;

	internal float MinY;

	internal float MaxY = 255f;

	internal float MinZ;

	internal float MaxZ = 255f;

	internal int Phase = 1;

	internal int Step = 1;

	internal ColorType2 Finish;

	internal float Weight;

	internal float[] Samples;

	internal float[] Weights;

	internal float[] Offsets;

	internal float Radius;

	internal float Spread;

	internal float[] Coefficients;

	internal float[] Gains;

	internal EncodedValue2 Bounds;

	internal ModeFlags Mode;

	internal Chunk[] Children;

	internal int Rank;

	internal int Count;

	internal IndexKind Policy;

	/// <summary>
	/// A pending component starts at -1, below the default minimum, so committing without setting
	/// it first clamps it to MinX, which is 0 by default.
	/// </summary>
	internal float PendingX = -1f;

	internal float PendingY = -1f;

	internal float PendingZ = -1f;

	internal ProfileData2 Profile;

	internal bool Enabled;

	internal int Index;

	internal ColorValue8 Color = new ColorValue8(0, 0, 0);

	/// <summary>
	/// Starts true; CommitPending does nothing until SetEmitter or a constructor sets this to
	/// false.
	/// </summary>
	internal bool Visible = true;

	/// <summary>
	/// Each constructor runs Initialize first, so Emitter is a new ColorPalette4 before the flag or
	/// index is applied.
	/// </summary>
	public ColorState2(bool halftone)
	{
		Initialize();
		Visible = halftone;
	}

	public ColorState2(int selector)
	{
		Initialize();
		Index = selector;
	}

	public ColorState2(bool halftone, int selector)
	{
		Initialize();
		Visible = halftone;
		Index = selector;
	}

	private void Initialize()
	{
		Emitter = new ColorPalette4();
		Anchor = default(PixelFormat3);
		Finish = default(ColorType2);
		Profile = default(ProfileData2);
	}

	/// <summary>
	/// Example with default ranges: PendingX 300 becomes 255, PendingY -1 becomes 0, PendingZ 12.7
	/// stays 12.7. The item written is then (255, 0, 12), because the int cast drops the fraction.
	/// state is passed through as SetItem's second argument.
	/// </summary>
	public void CommitPending(int state)
	{
		if (!Visible)
		{
			if (PendingX < MinX)
			{
				PendingX = MinX;
			}
			else if (PendingX > MaxX)
			{
				PendingX = MaxX;
			}
			if (PendingY < MinY)
			{
				PendingY = MinY;
			}
			else if (PendingY > MaxY)
			{
				PendingY = MaxY;
			}
			if (PendingZ < MinZ)
			{
				PendingZ = MinZ;
			}
			else if (PendingZ > MaxZ)
			{
				PendingZ = MaxZ;
			}
			// The int casts truncate toward zero after clamping, so a range of 0 to 255 always
			// yields whole values in that range.
			Emitter.SetItem(new ColorValue8((int)PendingX, (int)PendingY, (int)PendingZ), state);
			// After a commit the pending components reset to 0, not to their initial -1.
			PendingX = 0f;
			PendingY = 0f;
			PendingZ = 0f;
		}
	}

	public int GetIndex()
	{
		return Index;
	}

	/// <summary>
	/// Index is assigned before the lookup, so if GetItem fails, Index has already changed while
	/// Color keeps its old value.
	/// </summary>
	public void SelectIndex(int index)
	{
		Index = index;
		Color = (ColorValue8)Emitter.GetItem(Index).Clone();
		// The fetched Color takes the state's Anchor through SetKind.
		Color.SetKind(Anchor);
	}

	public ColorValue8 GetColor()
	{
		return Color;
	}

	public RecordKind GetSource()
	{
		return Source;
	}

	public void SetSource(RecordKind value)
	{
		Source = value;
	}

	public ItemSequence4 GetEmitter()
	{
		return Emitter;
	}

	/// <summary>
	/// A null or equal value leaves Emitter unchanged, but Visible is still recomputed from value.
	/// Passing null therefore sets Visible to true.
	/// </summary>
	public void SetEmitter(ItemSequence4 value)
	{
		if (value != null && !value.Equals(Emitter))
		{
			Emitter = value;
		}
		// Only these three emitter types turn Visible off, which enables CommitPending and the
		// full comparison in Equals and GetHashCode.
		if (value is ArrayHolder || value is QuadCodec || value is ColorPalette7)
		{
			Visible = false;
			return;
		}
		Visible = true;
	}

	public PixelFormat3 GetAnchor()
	{
		return Anchor;
	}

	public void SetAnchor(PixelFormat3 value)
	{
		Anchor = value;
	}

	public float GetMinX()
	{
		return MinX;
	}

	public void SetMinX(float value)
	{
		MinX = value;
	}

	public float GetMaxX()
	{
		return MaxX;
	}

	public void SetMaxX(float value)
	{
		MaxX = value;
	}

	public float GetMinY()
	{
		return MinY;
	}

	public void SetMinY(float value)
	{
		MinY = value;
	}

	public float GetMaxY()
	{
		return MaxY;
	}

	public void SetMaxY(float value)
	{
		MaxY = value;
	}

	public float GetMinZ()
	{
		return MinZ;
	}

	public void SetMinZ(float value)
	{
		MinZ = value;
	}

	public float GetMaxZ()
	{
		return MaxZ;
	}

	public void SetMaxZ(float value)
	{
		MaxZ = value;
	}

	public int GetPhase()
	{
		return Phase;
	}

	public void SetPhase(int value)
	{
		Phase = value;
	}

	public int GetStep()
	{
		return Step;
	}

	public void SetStep(int value)
	{
		Step = value;
	}

	public ColorType2 GetFinish()
	{
		return Finish;
	}

	public void SetFinish(ColorType2 value)
	{
		Finish = value;
	}

	public float GetWeight()
	{
		return Weight;
	}

	public void SetWeight(float value)
	{
		Weight = value;
	}

	public EncodedValue2 GetBounds()
	{
		return Bounds;
	}

	public void SetBounds(EncodedValue2 value)
	{
		Bounds = value;
	}

	public ModeFlags GetMode()
	{
		return Mode;
	}

	public void SetMode(ModeFlags value)
	{
		Mode = value;
	}

	public Chunk[] GetChildren()
	{
		return Children;
	}

	public void SetChildren(Chunk[] value)
	{
		Children = value;
	}

	public float GetPendingX()
	{
		return PendingX;
	}

	public void SetPendingX(float value)
	{
		PendingX = value;
	}

	public float GetPendingY()
	{
		return PendingY;
	}

	public void SetPendingY(float value)
	{
		PendingY = value;
	}

	public float GetPendingZ()
	{
		return PendingZ;
	}

	public void SetPendingZ(float value)
	{
		PendingZ = value;
	}

	public ProfileData2 GetProfile()
	{
		return Profile;
	}

	public void SetProfile(ProfileData2 value)
	{
		Profile = value;
	}

	public bool GetEnabled()
	{
		return Enabled;
	}

	public void SetEnabled(bool value)
	{
		Enabled = value;
	}

	public int GetRank()
	{
		return Rank;
	}

	public void SetRank(int value)
	{
		Rank = value;
	}

	public int GetCount()
	{
		return Count;
	}

	public void SetCount(int value)
	{
		Count = value;
	}

	public IndexKind GetPolicy()
	{
		return Policy;
	}

	public void SetPolicy(IndexKind value)
	{
		Policy = value;
	}

	public float[] GetSamples()
	{
		return Samples;
	}

	public void SetSamples(float[] value)
	{
		Samples = value;
	}

	public float[] GetWeights()
	{
		return Weights;
	}

	public void SetWeights(float[] value)
	{
		Weights = value;
	}

	public float[] GetOffsets()
	{
		return Offsets;
	}

	public void SetOffsets(float[] value)
	{
		Offsets = value;
	}

	/// <summary>
	/// Copies only Profile, Enabled, Index and Color. Color is assigned directly here, whereas
	/// Clone calls Color.Clone.
	/// </summary>
	internal void CopyStateTo(ColorState2 target)
	{
		target.Profile = Profile;
		target.Enabled = Enabled;
		target.Index = Index;
		target.Color = Color;
	}

	public float GetRadius()
	{
		return Radius;
	}

	public void SetRadius(float value)
	{
		Radius = value;
	}

	public float GetSpread()
	{
		return Spread;
	}

	public void SetSpread(float value)
	{
		Spread = value;
	}

	public float[] GetCoefficients()
	{
		return Coefficients;
	}

	public void SetCoefficients(float[] value)
	{
		Coefficients = value;
	}

	public float[] GetGains()
	{
		return Gains;
	}

	public void SetGains(float[] value)
	{
		Gains = value;
	}

	public object Clone()
	{
		// This constructor runs Initialize, so the copy's Emitter, Anchor and Profile are replaced
		// by the assignments below.
		ColorState2 copy = new ColorState2(Visible, Index);
		copy.Source = Source;
		copy.Anchor = Anchor;
		// The copy's Emitter is whatever GetTag returns for the current emitter, cast back to
		// ItemSequence4.
		copy.Emitter = (ItemSequence4)Emitter.GetTag();
		copy.MinX = MinX;
		copy.MaxX = MaxX;
		copy.MinY = MinY;
		copy.MaxY = MaxY;
		copy.MinZ = MinZ;
		copy.MaxZ = MaxZ;
		copy.Phase = Phase;
		copy.Step = Step;
		copy.Finish = Finish;
		copy.Weight = Weight;
		// Null arrays stay null in the copy. Non-null arrays get new storage of the same length,
		// so changing the copy's elements leaves this instance's arrays untouched.
		if (Samples != null)
		{
			copy.Samples = new float[Samples.Length];
			Array.Copy(Samples, copy.Samples, Samples.Length);
		}
		if (Weights != null)
		{
			copy.Weights = new float[Weights.Length];
			Array.Copy(Weights, copy.Weights, Weights.Length);
		}
		if (Offsets != null)
		{
			copy.Offsets = new float[Offsets.Length];
			Array.Copy(Offsets, copy.Offsets, Offsets.Length);
		}
		copy.Radius = Radius;
		copy.Spread = Spread;
		if (Coefficients != null)
		{
			copy.Coefficients = new float[Coefficients.Length];
			Array.Copy(Coefficients, copy.Coefficients, Coefficients.Length);
		}
		if (Gains != null)
		{
			copy.Gains = new float[Gains.Length];
			Array.Copy(Gains, copy.Gains, Gains.Length);
		}
		if (Bounds != null)
		{
			copy.Bounds = (EncodedValue2)Bounds.Duplicate();
		}
		copy.Mode = Mode;
		// An empty Children array is not carried over, so the copy's Children stays null.
		// Non-empty arrays are rebuilt element by element through each Chunk's Clone.
		if (Children != null && Children.Length != 0)
		{
			copy.Children = new Chunk[Children.Length];
			int i = 0;
			foreach (Chunk child in Children)
			{
				copy.Children[i++] = (Chunk)child.Clone();
			}
		}
		copy.Rank = Rank;
		copy.Count = Count;
		copy.Policy = Policy;
		copy.PendingX = PendingX;
		copy.PendingY = PendingY;
		copy.PendingZ = PendingZ;
		copy.Profile = Profile;
		copy.Enabled = Enabled;
		if (Color != null)
		{
			copy.Color = (ColorValue8)Color.Clone();
		}
		return copy;
	}

	public override int GetHashCode()
	{
		// A visible state hashes only Anchor and Emitter. A null Emitter adds 0.
		if (Visible)
		{
			return 31 * Anchor.GetHashCode() + ((Emitter != null) ? Emitter.GetHashCode() : 0);
		}
		// Each field is folded in with a multiplier of 31 in a fixed order. The float fields are
		// first truncated to long, then passed through Int64BitsToDouble, then cast to int.
		int result = 1;
		int num = 31 * result + Step;
		num = 31 * num + Phase;
		num = 31 * num + ((Bounds == null) ? 0 : Bounds.GetHashCode());
		num = 31 * num + Anchor.GetHashCode();
		num = 31 * num + Source.GetHashCode();
		num = 31 * num + ((Children == null) ? 0 : Children.GetHashCode());
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)Weight);
		num = 31 * num + Count;
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)MaxX);
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)MaxY);
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)MaxZ);
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)MinX);
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)MinY);
		num = 31 * num + (int)BitConverter.Int64BitsToDouble((long)MinZ);
		result = num * 31 + ((Emitter != null) ? Emitter.GetHashCode() : 0);
		result = 31 * result + Finish.GetHashCode();
		result = 31 * result + Mode.GetHashCode();
		result = 31 * result + Rank;
		// The boolean contributes 1231 when true and 1237 when false.
		result = 31 * result + (Visible ? 1231 : 1237);
		result = 31 * result + (int)BitConverter.Int64BitsToDouble((long)Radius);
		return 31 * result + (int)BitConverter.Int64BitsToDouble((long)Spread);
	}

	public override bool Equals(object obj)
	{
		// A reference match returns true at once. Then null and an exact runtime type match are
		// required, so a subclass instance never equals a ColorState2.
		if (this == obj)
		{
			return true;
		}
		if (obj == null)
		{
			return false;
		}
		if (GetType() != obj.GetType())
		{
			return false;
		}
		ColorState2 obj2 = (ColorState2)obj;
		if (Anchor != obj2.Anchor)
		{
			return false;
		}
		// A null Emitter on this side skips the check here; the later null-aware comparison still
		// requires the other Emitter to be null.
		if (Emitter != null && !Emitter.Equals(obj2.Emitter))
		{
			return false;
		}
		// When both sides are visible only Anchor and Emitter decide equality, and GetHashCode of a
		// visible state mixes only those two fields.
		if (Visible && obj2.Visible)
		{
			return true;
		}
		if (Step != obj2.Step)
		{
			return false;
		}
		if (Source != obj2.Source)
		{
			return false;
		}
		if (Phase != obj2.Phase)
		{
			return false;
		}
		// A null Bounds or Children on this side is not compared. Children uses the array's own
		// Equals, which is reference equality.
		if (Bounds != null && !Bounds.Equals(obj2.Bounds))
		{
			return false;
		}
		if (Children != null && !Children.Equals(obj2.Children))
		{
			return false;
		}
		// Weight, Radius and Spread are compared after truncation to long, so 1.2 and 1.9 count as
		// equal. The range bounds, by contrast, are compared exactly as floats.
		if ((long)Weight != (long)obj2.Weight)
		{
			return false;
		}
		if (Count != obj2.Count)
		{
			return false;
		}
		if (MaxX != obj2.MaxX)
		{
			return false;
		}
		if (MaxY != obj2.MaxY)
		{
			return false;
		}
		if (MaxZ != obj2.MaxZ)
		{
			return false;
		}
		if (MinX != obj2.MinX)
		{
			return false;
		}
		if (MinY != obj2.MinY)
		{
			return false;
		}
		if (MinZ != obj2.MinZ)
		{
			return false;
		}
		if (Emitter == null)
		{
			if (obj2.Emitter != null)
			{
				return false;
			}
		}
		else if (!Emitter.Equals(obj2.Emitter))
		{
			return false;
		}
		if (Finish != obj2.Finish)
		{
			return false;
		}
		if (Mode != obj2.Mode)
		{
			return false;
		}
		if (Rank != obj2.Rank)
		{
			return false;
		}
		if ((long)Radius != (long)obj2.Radius)
		{
			return false;
		}
		if ((long)Spread != (long)obj2.Spread)
		{
			return false;
		}
		return true;
	}
}
