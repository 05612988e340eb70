/// <summary>
/// Record exposing a count, a byte payload and a long offset.
/// </summary>
internal interface IRecordSource
{
	int Count();

	byte[] Payload();

	long Offset();
}
