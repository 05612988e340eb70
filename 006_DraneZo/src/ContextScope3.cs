/*
 * Keeps a per-thread stack of scopes, each carrying a MarkupNode, so code can find the innermost
 * active node through GetCurrent. Creating a scope pushes it and makes it current; disposing pops
 * the top and makes the next one current, or leaves null when the stack is empty.
 */
using System.Collections.Generic;

internal sealed class ContextScope3 : System.IDisposable {
    [System.ThreadStatic]
    private static Stack<ContextScope3> scopeStack;

    [System.ThreadStatic]
    private static ContextScope3 current;

    private MarkupNode context;

    public ContextScope3(MarkupNode node) {
        GetStack().Push(this);
        current = this;
        context = node;
    }

    private static Stack<ContextScope3> GetStack() {
        if (scopeStack == null) {
            scopeStack = new Stack<ContextScope3>();
        }

        return scopeStack;
    }

    public MarkupNode GetContext() {
        var self = this;
        MarkupNode result = self.context;
        return result;
    }

    public static ContextScope3 GetCurrent() {
        return current;
    }

    /// <summary>
    /// Pop removes whatever scope is on top, so scopes must be disposed in reverse order of
    /// creation, as nested using blocks do.
    /// </summary>
    public void Dispose() {
        current = null;
        GetStack().Pop();
        if (GetStack().Count != 0) {
            current = GetStack().Peek();
        }
    }
}
