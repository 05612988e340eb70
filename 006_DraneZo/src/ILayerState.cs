/// <summary>
/// Holds a settable IBinaryReader layer and reports visibility. It produces Completion values or a
/// DocumentFragmentBase from an ITextSink2.
/// </summary>
internal interface ILayerState
{
	IBinaryReader GetLayer();

	void SetLayer(IBinaryReader layer);

	bool IsVisible();

	Completion Complete(ITextSink2 sink);

	DocumentFragmentBase CreateFragment(ITextSink2 sink, Node3 node);

	Completion GetDefault();
}
