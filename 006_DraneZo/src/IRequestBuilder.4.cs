/// <summary>
/// Builds a data record from a byte method code, URL, content type, body, state and option.
/// </summary>
interface IRequestBuilder {
    IDataRecord Build(byte method, string url, string contentType, object body, object state, RequestOption option);
}
