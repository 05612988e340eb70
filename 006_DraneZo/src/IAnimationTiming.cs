/// <summary>
/// Describes a timed animation: duration and delay are settable doubles, running is a settable
/// flag, an easing source is exposed, and Apply takes a text alignment.
/// </summary>
internal interface IAnimationTiming
{
	void Apply(TextAlignment2 alignment);
	AnimationEffect GetAnimation();
	double GetDuration();
	void SetDuration(double value);
	double GetDelay();
	void SetDelay(double value);
	IPointSource GetEasing();
	bool IsRunning();
	void SetRunning(bool value);
}
