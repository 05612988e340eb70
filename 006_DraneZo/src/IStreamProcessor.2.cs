/*
 * Processes an IDataReader together with an IDocumentContext2 and returns a deferred runner.
 */
using DraneZo;

[jcd(oad.Items)]
internal interface IStreamProcessor
{
    IDeferredRunner Process(IDataReader context, IDocumentContext2 uri);
}
