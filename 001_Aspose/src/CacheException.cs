/// <summary>
/// Serializable exception derived from BinaryFormatException that adds no members; each
/// constructor, including the private one used for deserialization, passes its arguments straight
/// to the base.
/// </summary>
[System.Serializable]
internal sealed class CacheException : BinaryFormatException
{
	public CacheException()
	{
	}

	public CacheException(string message)
		: base(message)
	{
	}

	public CacheException(string message, System.Exception innerException)
		: base(message, innerException)
	{
	}

	private CacheException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
	}
}
