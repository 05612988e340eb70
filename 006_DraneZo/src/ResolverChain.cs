/*
 * Picks a handler name for a key by trying the handlers in registration order, Dummy first and
 * then AES. The first handler whose Validate returns false supplies its name. If every handler
 * validates, the result is an empty name flagged as dummy.
 */
using System.Collections.Generic;

internal sealed class ResolverChain : IContentConverter
{
	private readonly IPdfDocument context;

	protected readonly IList<SignatureHandler> handlers = new List<SignatureHandler>();

	public ResolverChain(IPdfDocument cryptContext)
	{
		context = cryptContext;
		AddHandler(CreateHandler(mhh.Dummy));
		AddHandler(CreateHandler(mhh.AES));
	}

	public qao Resolve(INamedValueMap cryptKey)
	{
		foreach (SignatureHandler item in handlers)
		{
			if (!item.Validate(cryptKey, context))
			{
				return new qao(item.GetName(), isDummy: false);
			}
		}
		return new qao(string.Empty, isDummy: true);
	}

	protected void AddHandler(SignatureHandler algorithmBasedDecryptor)
	{
		handlers.Add(algorithmBasedDecryptor);
	}

	protected static SignatureHandler CreateHandler(mhh algorithm)
	{
		switch (algorithm)
		{
		// RC4 can be created here, but the constructor does not register it.
		case mhh.RC4:
			return new Marker();
		case mhh.Dummy:
			return new lvy();
		case mhh.AES:
			return new PackageValidator();
		default:
			throw new System.ArgumentOutOfRangeException(nameof(algorithm));
		}
	}
}
