/*
 * Holds per-context references behind plain getters and setters. The constructor sets none of
 * them, so each getter returns null until its setter runs.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

internal sealed class ContextState
{
/// <summary>
/// The dictionary is exposed directly rather than through accessors, so callers read and add
/// entries themselves. Each instance starts with its own empty dictionary.
/// </summary>
internal readonly Dictionary<ElementBase, ObjectSet> elementSets = new Dictionary<ElementBase, ObjectSet>();

private ServiceFactory4 config;

private ArrayObject connection;

private ObservedItemSet session;

private object state;
public ContextState() {
}
internal ServiceFactory4 GetConfig() {
return config;
}
internal void SetConfig(ServiceFactory4 value) {
config = value;
}
internal ArrayObject GetConnection() {
return connection;
}
internal void SetConnection(ArrayObject value) {
connection = value;
}
internal ObservedItemSet GetSession() {
return session;
}
internal void SetSession(ObservedItemSet value) {
session = value;
}
internal object GetState() {
return state;
}
internal void SetState(object value) {
state = value;
}}
