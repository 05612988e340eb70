/// <summary>
/// Single getter that returns a StringPair3 frame.
/// </summary>
internal interface IFrameSource

{

	public abstract StringPair3 GetFrame();
}
