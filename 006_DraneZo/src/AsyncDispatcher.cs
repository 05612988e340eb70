/*
 * Abstract dispatcher contract. Its Invoke overloads accept delegates taking zero to three
 * arguments and return an Object, and it also resolves and lists nodes.
 */
using System;

internal abstract class AsyncDispatcher {
    public abstract Object Invoke(Action method);
    public abstract Object Invoke<T>(Action<T> method);
    public abstract Object Invoke<T1,T2>(Action<T1,T2> method);
    public abstract Object Invoke<T1,T2,T3>(Action<T1,T2,T3> method);
    public abstract Object Resolve(Object node, string relValue);
    public abstract iht GetNodes(Object node);
}
