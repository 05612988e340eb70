using System;


using DraneZo;

/// <summary>
/// Visitors are added and removed individually. GetSink looks up an event sink by its Type.
/// </summary>
internal interface IStyleSheetHost
{
    void AddVisitor(IStyleVisitor visitor);

    void RemoveVisitor(IStyleVisitor visitor);

    bool IsEnabled();

    void Apply(StyleNode node);

    IEventSink GetSink(Type type);
}
