/// <summary>
/// Passes every Transform call, arguments unchanged, to one block transform that CipherFactory
/// creates at construction from a filter kind or a name.
/// </summary>
internal sealed class ForwardingTransform : IBlockTransform
{
	private readonly IBlockTransform inner;

	internal ForwardingTransform(FilterKind kind)
	{
		inner = CipherFactory.Create(kind);
	}

	internal ForwardingTransform(string name)
	{
		inner = CipherFactory.Create(name);
	}

	public byte[] Transform(byte[] data, params object[] args)
	{
		return inner.Transform(data, args);
	}
}
