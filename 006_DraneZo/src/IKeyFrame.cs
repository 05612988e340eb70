/// <summary>
/// Key frame over dyw: ioa value, time, settable delay, rnr easing and ToString.
/// </summary>
internal interface IKeyFrame : dyw
{
	ioa GetValue();

	double GetTime();

	double GetDelay();

	void SetDelay(double delay);

	rnr GetEasing();

	string ToString();
}
