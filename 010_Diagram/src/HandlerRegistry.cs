/*
 * Maps each name to an array of MethodInvoker. A separate list keeps the names in registration
 * order, and that list drives enumeration and the indexer. Invoke2 looks up a name and calls the
 * invoker at a given index through reflection.
 */
using System;
using System.Collections;
using System.Diagnostics;
internal sealed class HandlerRegistry : IEnumerable {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Hashtable handlers = new Hashtable();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList names = new ArrayList();

    public HandlerRegistry() {
    }

    /// <summary>
    /// Hashtable.Add throws on a name that is already registered. It does so before the name
    /// reaches the list, so the table and the list stay in step.
    /// </summary>
    public void Register(string name, MethodInvoker[] invokers) {
        handlers.Add(name, invokers);
        names.Add(name);
    }

    /// <summary>
    /// Copies the other registry's entries in its registration order. A name already present here
    /// throws partway through the copy.
    /// </summary>
    public void RegisterAll(HandlerRegistry other) {
        foreach (string name in other) {
            Register(name, other.GetHandlers(name));
        }
    }

    public MethodInvoker[] GetHandlers(string name) {
        if (handlers.ContainsKey(name)) {
            return (MethodInvoker[]) handlers[name];
        }
        return null;
    }

    [ConditionalWriteAttribute(true)]
    public void Invoke2(string name, int index, object[] arguments) {
        if (handlers.ContainsKey(name)) {
            MethodInvoker[] invokers = (MethodInvoker[]) handlers[name];
            // Nothing happens for an unknown name, a null array, or an index past the end of the
            // array.
            if (invokers != null && index < invokers.Length) {
                try {
                    invokers[index].GetMethod2().Invoke(invokers[index].GetTarget(), arguments);
                } catch (Exception) {
                    DiagramErrors.ThrowDiagramError(invokers[index].GetMethod2().Name);
                }
            }
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string this[int index] {
        get {
            return (string) names[index];
        }
    }

    public IEnumerator GetEnumerator() {
        return names.GetEnumerator();
    }
}
