/// <summary>
/// Get and set pairs for an animation's duration, delay, start and end times, speed, easing,
/// offset, scale and looping flag, plus a read-only name and repeat count. WithDelay takes a delay
/// and returns an IAnimationTiming.
/// </summary>
internal interface IAnimationTiming
{
	IAnimationTiming WithDelay(float delay);

	int GetRepeatCount();

	string GetName();

	float GetDuration();

	void SetDuration(float value);

	float GetDelay();

	void SetDelay(float value);

	float GetStartTime();

	void SetStartTime(float value);

	float GetEndTime();

	void SetEndTime(float value);

	float GetSpeed();

	void SetSpeed(float value);

	float GetEasing();

	void SetEasing(float value);

	float GetOffset();

	void SetOffset(float value);

	float GetScale();

	void SetScale(float value);

	bool IsLooping();

	void SetLooping(bool value);
}
