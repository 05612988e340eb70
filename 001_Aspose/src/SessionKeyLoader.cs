/// <summary>
/// Load keeps the record as a PayloadMessage3, along with its random source. Each GetPayload call
/// then sizes two byte arrays from the payload's key parameters, passes them with that random
/// source to vkw, and returns them wrapped as an OperandPair. Load must run before GetPayload.
/// </summary>
internal sealed class SessionKeyLoader
{
	private PayloadMessage3 message;

	private int firstLength;

	private int secondLength;

	private RandomSource3 random;

	public SessionKeyLoader()
	{
	}

	private void Initialize(RecordBase3 record)
	{
		message = (PayloadMessage3)(object)record;
		random = record.bymx();
		firstLength = message.GetPayload().bztf();
		secondLength = message.GetPayload().bzth();
	}

	private OperandPair BuildPair()
	{
		KeyParameters keyParameters = message.GetPayload().bztj();
		byte[] blobBytes = new byte[keyParameters.vkw()];
		byte[] sequenceBytes = new byte[keyParameters.vkx()];
		keyParameters.vkw(sequenceBytes, blobBytes, random);
		ByteSequenceHolder sequence = new ByteSequenceHolder(message.GetPayload(), sequenceBytes);
		CompressedBlob blob = new CompressedBlob(message.GetPayload(), blobBytes);
		return new OperandPair(sequence, blob);
	}

	public void Load(RecordBase3 record)
	{
		Initialize(record);
	}

	public OperandPair GetPayload()
	{
		return BuildPair();
	}
}
