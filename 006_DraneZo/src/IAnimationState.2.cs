/// <summary>
/// Get/set pairs for an effect and for nullable float delay and duration values.
/// </summary>
internal interface IAnimationState
{qso GetEffect();
	void SetEffect(qso p0);
	System.Nullable<float> GetDelay();
	void SetDelay(System.Nullable<float> p0);
	System.Nullable<float> GetDuration();
	void SetDuration(System.Nullable<float> p0);
}
