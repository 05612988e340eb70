/*
 * ITypeResolver that also receives IOException and integer error code notifications, each with a
 * sender object.
 */
using System.IO;

interface IExceptionSink : ITypeResolver
{
    void OnIOError(object sender, IOException error);

    void OnErrorCode(object sender, int code);
}
