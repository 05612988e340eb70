/// <summary>
/// Timeline track that adds cto key frames, with settable duration, delay and looping, plus an ipi
/// target and dyw frame.
/// </summary>
internal interface ITimelineTrack
{
	void AddKeyFrame(cto keyFrame);

	double GetDuration();

	void SetDuration(double duration);

	double GetDelay();

	void SetDelay(double delay);

	ipi GetTarget();

	dyw GetFrame();

	bool IsLooping();

	void SetLooping(bool looping);
}
