/// <summary>
/// Adjusts a hut's cdjf and cdjb: when cdjk holds more than one item, gap scoring finds the
/// smallest gap between neighbouring items, and otherwise a single-hit penalty applies.
/// </summary>
internal sealed class TimingScorer : ObjectBase
{
	protected static void Initialize(TimingScorer A_0)
	{
	}

	public TimingScorer()
	{
		Initialize(this);
	}

	public static void ApplyGapScoring(hut A_0)
	{
		double num = A_0.__n94db2f2f8bc4b78744877125().__n65395f03903ae593dca11281();
		double num2 = A_0.__n65395f03903ae593dca11281();
		double num3 = A_0.__n94db2f2f8bc4b78744877125().ggje;
		int num4 = 0;
		jdb<object> cdjk = A_0.cdjk;
		while (num4 < cdjk.ckxh)
		{
			teu teu = (teu)cdjk[num4];
			int num5 = num4++;
			// Item 0 is skipped and leaves num3 unchanged, so item 1 is measured from the outer
			// element's ggje and is always taken. Each gap is the previous ggje minus the current
			// ggjd, and later items replace the stored gap only with a smaller positive one.
			if (num5 != 0)
			{
				if (num5 == 1)
				{
					num2 = num3 - teu.ggjd;
					num = teu.__n65395f03903ae593dca11281();
				}
				else if (num3 - teu.ggjd < num2 && num3 > teu.ggjd)
				{
					num2 = num3 - teu.ggjd;
					num = teu.__n65395f03903ae593dca11281();
				}
				num3 = teu.ggje;
			}
		}
		// Example: num 4 and gap 2 give cdjf (4 + 2) * 10 / 4 = 15, and cdjb drops by 2.
		A_0.cdjf = (num + num2) * 10.0 / num;
		A_0.cdjb -= num2;
	}

	public static void ApplySingleHit(hut A_0)
	{
		if (!A_0.cdjg)
		{
			A_0.cdjf = hut.cdiz;
			// Applies only when cdjg is false; a value of 5 from the same getter used in gap
			// scoring lowers cdjb by 1.
			A_0.cdjb -= A_0.__n65395f03903ae593dca11281() * 0.2;
		}
	}

	public static void Apply(hut A_0)
	{
		if (A_0.cdjk.ckxh > 1)
		{
			ApplyGapScoring(A_0);
		}
		else
		{
			ApplySingleHit(A_0);
		}
	}
}
