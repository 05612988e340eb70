/// <summary>
/// An IEncoder that returns each URI unchanged, shared through Instance.
/// </summary>
internal sealed class PassthroughTransformer: IEncoder {
	public static readonly IEncoder Instance = new PassthroughTransformer();
	public string Encode(string uri) {
		return uri;
	}
}
