/*
 * Creates a stream source from five string arguments.
 */
using System.Runtime.Remoting.Messaging;

internal interface IFactory
{
    IStreamSource2 Create(string first, string second, string third, string fourth, string fifth);
}
