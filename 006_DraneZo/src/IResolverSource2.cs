/// <summary>
/// Two try-style resolvers for a file name, using a style map, a lookup table and two format flags.
/// The second also takes a filter, and both output a run, a node and a password.
/// </summary>
internal interface IResolverSource2
{
	bool TryResolve(string pFilename, IStyleMap protocol, ILookupTable pCipher, bool isUtf8, bool is2007,
		out ITextRun actualStrmLength, out IDocumentNode2 actualProtocol, out string slavePassword);

	bool TryResolveWithFilter(string pFilename, IStyleMap protocol, ILookupTable pCipher, bool isUtf8, bool is2007,
		IFlagged22 encryptionImplementation, out ITextRun actualStrmLength, out IDocumentNode2 actualProtocol, out string slavePassword);
}
