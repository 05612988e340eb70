/*
 * Provides a per-thread stack of ambient scopes and a base class for composing resource names.
 * Creating an AmbientScope pushes it and makes it current, and disposing it pops the top and
 * restores the next one, so scopes must be disposed in reverse order of creation. ResourceNameBase
 * lowercases a source name once and builds each name by appending fixed suffixes from StringTable.
 */
using System;
using System.Collections.Generic;

internal sealed class AmbientScope : IDisposable
{
    /// <summary>
    /// Thread-static, so each thread has its own stack. A field initializer would run on only one
    /// thread, which is why GetStack creates the stack lazily.
    /// </summary>
    [ThreadStatic]
    static Stack<AmbientScope> _stack;
    [ThreadStatic]
    static AmbientScope _current;

    private opj _state;

    public AmbientScope(opj state)
    {
        GetStack().Push(this);
        _current = this;
        _state = state;
    }

    private static Stack<AmbientScope> GetStack()
    {
        if (_stack == null)
        {
            _stack = new Stack<AmbientScope>();
        }

        return _stack;
    }

    public opj GetState()
    {
        return _state;
    }


    public static AmbientScope GetCurrent()
    {
        return _current;
    }

    public void Dispose()
    {
        _current = null;
        // Pops whatever is on top, which may not be this instance. Disposing more scopes than were
        // created makes Stack.Pop throw.
        GetStack().Pop();

        if (GetStack().Count > 0)
        {
            _current = GetStack().Peek();
        }
    }
}

internal abstract class ResourceNameBase
{
    private readonly string _prefix;

    protected ResourceNameBase(mcq source)
    {
        // Invariant lowercasing keeps composed names the same under any current culture.
        _prefix = source.GetName().ToLowerInvariant();
    }

    protected string ComposeKeyName()
    {
        return _prefix + StringTable.gsek(-702037574);
    }

    protected string ComposeValueName()
    {
        return _prefix + StringTable.gsek(-702037623);
    }

    protected string ComposeLinkName()
    {
        return _prefix + StringTable.gsek(-702037608);
    }

    protected string ComposeListName()
    {
        return _prefix + StringTable.gsek(-702037655);
    }

    protected string ComposeItemName()
    {
        return _prefix + StringTable.gsek(-702037640);
    }

    protected string ComposeItemListName()
    {
        return ComposeItemName() + StringTable.gsek(-702037655);
    }

    protected string ComposeMetaName()
    {
        return _prefix + StringTable.gsek(-702037683);
    }

    protected string ComposeMetaListName()
    {
        return ComposeMetaName() + StringTable.gsek(-702037655);
    }

    protected string ComposeMetaRecordName()
    {
        return ComposeMetaName() + StringTable.gsek(-702037693);
    }
}
