/*
 * Declares six OnEvent overloads, one for each element type, and each also receives an event sink.
 * C# picks the overload at compile time from the static type of the argument.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IHandlerDispatch
{
    void OnEvent(StyledElement element, IEventSink sink);

    void OnEvent(ViewState element, IEventSink sink);

    void OnEvent(ImageElement element, IEventSink sink);

    void OnEvent(EmptyElement element, IEventSink sink);

    void OnEvent(ShapeElement element, IEventSink sink);

    void OnEvent(BlankElement element, IEventSink sink);
}
