/// <summary>
/// Samples a curve made of segments: FindSegment maps a float position to a segment index and its
/// context, and per-index weights and interpolation are also exposed.
/// </summary>
internal interface ICurveSampler
{
	bool IsValid();
	ISessionContext GetSegment(int index);
	System.Tuple<int, ISessionContext> FindSegment(float position);
	float GetWeight(int index);
	float Interpolate(float position);
}
