/// <summary>
/// Gets and sets bounds as a MeasureInput and supplies a DecoderSource.
/// </summary>
internal interface IRenderSink2
{
	void SetBounds(MeasureInput p0);

	MeasureInput GetBounds();

	DecoderSource GetDecoder();
}
