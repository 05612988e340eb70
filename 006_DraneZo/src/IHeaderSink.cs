/// <summary>
/// Takes header strings to add or remove one at a time.
/// </summary>
internal interface IHeaderSink
{
void AddHeader(string header);
void RemoveHeader(string header);
}
