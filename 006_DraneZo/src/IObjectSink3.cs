/*
 * Sink that takes a single object value per call.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IObjectSink3
{
void Accept(object value);
}
