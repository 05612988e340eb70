/// <summary>
/// Parses a shift setting made of an integer shift with optional float weights, marks whether
/// parsing took place, and on Apply passes the values to ShiftApplier. ToString writes the title,
/// then the shift and comma-separated weights once parsed, then a closing semicolon.
/// </summary>
internal sealed class ShiftSettings : ValueBase3
{
	public override string Title()
	{
		return StringTable5.Lookup(-845019982);
	}

	public int GetShift()
	{
		return this.shift;
	}

	public void SetShift(int value)
	{
		this.shift = value;
	}

	public float[] GetWeights()
	{
		return this.weights;
	}

	public void SetWeights(float[] value)
	{
		this.weights = value;
	}

	public override int Parse(string text)
	{
		// Text of two characters or fewer leaves the state untouched, and longer text skips its
		// first two characters; the method returns 0 either way.
		if (text.Length > 2)
		{
			Tokenizer obj = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
			this.shift = int.Parse(obj.gwti());
			if (obj.gwth())
			{
				// The array is sized from the tokenizer's gwtj count once the shift has been read,
				// then filled with each remaining token parsed using ValueBase3.bmmv.
				this.weights = new float[obj.gwtj()];
				int num = 0;
				while (obj.gwth())
				{
					this.weights[num] = float.Parse(obj.gwti(), ValueBase3.bmmv);
					num++;
				}
			}
			// Apply and ToString check this flag before using the shift and weights.
			this.bmmr = true;
		}
		return 0;
	}

	public override void Apply(RenderContext2 context)
	{
		if (!this.bmmr)
		{
			ShiftApplier.fzjd();
			return;
		}
		// Shifts of zero or outside -8 to 8 do nothing: for example, 9 applies nothing.
		if (this.shift != 0 && this.shift >= -8 && this.shift <= 8)
		{
			// Null or empty weights go through fzjg, and any others through fzje along with the
			// shift.
			if (this.weights == null || this.weights.Length == 0)
			{
				ShiftApplier.fzjg(this.shift);
				return;
			}
			ShiftApplier.fzje(this.shift, this.weights);
		}
	}

	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-845019982));
		if (this.bmmr)
		{
			stringBuilder.Append(this.shift);
			if (this.weights != null)
			{
				for (int i = 0; i < this.weights.Length; i++)
				{
					stringBuilder.Append(',');
					stringBuilder.Append(this.__n7504658cfab83d4f65d4ef0a(this.weights[i], null));
				}
			}
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}

	private int shift;

	private float[] weights;
}
