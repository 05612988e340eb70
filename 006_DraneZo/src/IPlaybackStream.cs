/// <summary>
/// Disposable, bindable document object with a settable float speed and a settable range given as a
/// pair of floats.
/// </summary>
internal interface IPlaybackStream : IBindable, IDocumentObject, System.IDisposable
{
	float GetSpeed();

	void SetSpeed(float speed);

	System.Tuple<float, float> GetRange();

	void SetRange(System.Tuple<float, float> range);
}
