using System;
/// <summary>
/// Receives an IVisitorSink together with a replacement instance and its new Type.
/// </summary>
internal interface IChangeNotifier
{
  void NotifyTypeChanged(
    IVisitorSink objecToDiff,
    object newInstance,
    Type newClass);
}
