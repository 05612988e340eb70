/// <summary>
/// Factory whose Create builds a SecureTransformer for the given direction and cipher parameters.
/// </summary>
internal sealed class AgyFactory : IDataEncoder
{
	internal AgyFactory()
	{
	}

	object IDataEncoder.Create(bool forEncryption, CipherParameters parameters)
	{
		return new SecureTransformer(forEncryption, parameters);
	}
}
