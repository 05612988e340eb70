/*
 * Abstract scripting context that hands out a dispatcher, stores variables, styles and parameters,
 * and runs XPath. Select returns an iht for an XPath expression against a node, optionally through
 * a resolver. Evaluate works either on such an iht or on an XPath string. The context also
 * replaces a node's child with several children, encodes and decodes text, and creates typed
 * receivers. It can return text attributes or create them from text.
 */
using System;
using System.Collections.Generic;

internal abstract class ScriptContext : aaez {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract AsyncDispatcher GetDispatcher();
    public abstract void SetVariable(String name, Object value);
    public abstract void AddStyle(StyleNodeBase var);
    public abstract void SetParameters(Dictionary<string, udv> param);
    public abstract iht Select(string xpath, HttpSession node);
    public abstract iht Select(string xpath, aarp resolver, HttpSession node);
    public abstract Object Evaluate(iht nodes, HttpSession node);
    public abstract Object Evaluate(string xpath, HttpSession node);
    public abstract ITextAttributes GetTextAttributes();
    public abstract void ReplaceChild(Object node, Object oldChild, params Object[] children);
    public abstract String Encode(string text);
    public abstract String Decode(string text);
    public abstract IReceiver<T> CreateReceiver<T>();
    public abstract ITextAttributes CreateTextAttributes(string text);
}
