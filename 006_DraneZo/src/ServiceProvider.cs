/*
 * Declares subscribing and unsubscribing renderables, dispatch, an active check, and component
 * lookup by type.
 */
using System;
internal interface ServiceProvider {
    void Subscribe(IRenderable2 value);
    void Unsubscribe(IRenderable2 value);
    bool IsActive();
    void Dispatch(QualifiedReference value);
    Component2 GetComponent(Type type);
}
