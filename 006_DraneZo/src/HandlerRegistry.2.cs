/*
 * A lazily created single registry that maps string keys to value formatters, seeded with eight
 * formatters, each keyed by its Suffix followed by its Prefix. Lookups in either direction ask
 * each formatter in turn and return the first answer, so the result depends on the dictionary's
 * enumeration order. Formatters added later through Register can be removed again by Prune when
 * they are character maps.
 */
using System;
using System.Collections.Generic;

internal sealed class HandlerRegistry
{
    private static HandlerRegistry instance;

    private Dictionary<string, IValueFormatter> handlers;

    private Stack<string> addedKeys = new Stack<string>();

    private HandlerRegistry()
    {
        // Each key is Suffix plus Prefix, so if two formatters produced the same key, the later
        // assignment would replace the earlier one.
        handlers = new Dictionary<string, IValueFormatter>();
        IValueFormatter val = new eyg();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new abry();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new caq();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new abas();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new ute();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new rng();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new kbx();
        handlers[val.Suffix() + val.Prefix()] = val;
        val = new gnz();
        handlers[val.Suffix() + val.Prefix()] = val;
    }

    public static HandlerRegistry GetInstance()
    {
        if (instance == null)
        {
            instance = new HandlerRegistry();
        }
        return instance;
    }

    public char FindChar(string name)
    {
        foreach (IValueFormatter value in handlers.Values)
        {
            char c = value.Parse(name);
            if (c != '\uffff')
            {
                return c;
            }
        }
        return '\uffff';
    }

    public string ResolveText(char code)
    {
        foreach (IValueFormatter value in handlers.Values)
        {
            string text = value.__n487f7410cdcd3a7db89440b4(code);
            if (text != null)
            {
                return text;
            }
        }
        return null;
    }

    public string ResolveText(char? code)
    {
        foreach (IValueFormatter value in handlers.Values)
        {
            // code.Value throws InvalidOperationException when code is null, as soon as the first
            // formatter is reached.
            string text = value.__n487f7410cdcd3a7db89440b4(code.Value);
            if (text != null)
            {
                return text;
            }
        }
        return null;
    }

    public IValueFormatter Get(string key)
    {
        return handlers[key];
    }

    public bool Contains(string key)
    {
        return handlers.ContainsKey(key);
    }

    public IValueFormatter Register(string key, IValueFormatter formatter)
    {
        handlers[key] = formatter;
        // Only a character map whose name is not already on the stack pushes its key, and Prune
        // later removes those keys in last-pushed-first order.
        if (formatter is CharacterMap && !addedKeys.Contains(((CharacterMap)formatter).GetName()))
        {
            addedKeys.Push(key);
        }
        return handlers[key];
    }

    public int Weight()
    {
        return 8;
    }

    public int Size()
    {
        return handlers.Count;
    }

    public void Prune()
    {
        while (addedKeys.Count != 0)
        {
            handlers.Remove(addedKeys.Pop());
        }
    }
}
