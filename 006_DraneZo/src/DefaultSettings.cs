/// <summary>
/// A single static Checkpoint, a FormatCodec built once from CodecKinds.fnsv.
/// </summary>
internal sealed class DefaultSettings
{
	public static readonly Checkpoint DefaultCodec = new FormatCodec(CodecKinds.fnsv);
}
