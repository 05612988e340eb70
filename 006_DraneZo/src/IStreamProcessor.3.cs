/// <summary>
/// Processes an object through a stream writer, returning a long in synchronous and async forms,
/// plus a ref-based transform fed by a binary reader.
/// </summary>
internal interface IStreamProcessor
{System.Threading.Tasks.Task<long> ProcessAsync(IStreamWriter3 p0, IPdfObject p1);
	long Process(IStreamWriter3 p0, IPdfObject p1);
	void Transform(IBinaryStreamReader p0, ref IPdfObject p1);
}
