/// <summary>
/// Abstract timing that checks rlc applicability and interpolates between two at progress.
/// </summary>
internal abstract class TimingBase
{
	public abstract bool CanApply(rlc timing);

	public abstract double Interpolate(double progress, rlc from, rlc to);
}
