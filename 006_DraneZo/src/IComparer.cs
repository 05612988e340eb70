/// <summary>
/// Abstract base reporting LengthUnit support and computing a double from one value and two units.
/// </summary>
internal abstract class IComparer
{public abstract bool IsSupported(LengthUnit p0);
	public abstract double Compare(double p0, LengthUnit p1, LengthUnit p2);
}
