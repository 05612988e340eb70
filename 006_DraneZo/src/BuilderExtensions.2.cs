/*
 * Extension methods on ConfigTarget each hand their argument to a member reached through one or
 * two accessor calls and then return the same target, so calls can be chained. ScopedResource is a
 * disposable whose Acquire marks it acquired and returns itself as the handle, and which refuses
 * further acquisition once disposed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;

internal static class BuilderExtensions
{
    public static ConfigTarget SetFlag(this ConfigTarget o, bool v) { o.fmts(v); return o; }
    public static ConfigTarget ApplyRule(this ConfigTarget o, Rule v) { o.fmtl().fmur(v); return o; }
    public static ConfigTarget SetOption(this ConfigTarget o, bool v) { o.fmtl().fmup(v); return o; }
    public static ConfigTarget ApplyFilter(this ConfigTarget o, Filter v) { o.fmtl().fmut(v); return o; }
    /// <summary>
    /// T needs a public parameterless constructor; each call creates a fresh instance and adds it
    /// through AddItem.
    /// </summary>
    public static ConfigTarget AddInstance<T>(this ConfigTarget o) where T : IValueLookup, new() => o.AddItem(new T());
    public static ConfigTarget AddItem(this ConfigTarget o, IValueLookup handler) { o.fmtj().fmxa().Add(handler); return o; }
    public static ConfigTarget SetLimit(this ConfigTarget o, int v) { o.fmth().fmvi(v); return o; }
    public static ConfigTarget SetCulture(this ConfigTarget o, CultureInfo v) { o.fmtu(v); return o; }
    public static ConfigTarget SetTimeZone(this ConfigTarget o, TimeZoneInfo v) { o.fmty(v); return o; }
    /// <summary>
    /// The stored value is the negation of the argument, so SetInverted(true) passes false.
    /// </summary>
    public static ConfigTarget SetInverted(this ConfigTarget o, bool v) { o.fmue(!v); return o; }
    public static ConfigTarget AddTypes(this ConfigTarget o, Type[] v) { o.fmtj().fmwy().AddRange(v); return o; }
    /// <summary>
    /// The handler is not called here; the stored callback calls it with each message it receives
    /// and passes the result to that message's ekil.
    /// </summary>
    public static ConfigTarget AddHandler(this ConfigTarget o, Func<Message, IValueConverter3> handler) { o.fmtf().Add(document => document.ekil(handler(document))); return o; }
    public static ConfigTarget SetBinding(this ConfigTarget o, ConfigTarget.Binding v) { o.fmtj().fmxf(v); return o; }
    public static ConfigTarget SetVerbose(this ConfigTarget o, bool v) { o.fmtj().fmwv(v); return o; }
    public static ConfigTarget SetStrict(this ConfigTarget o, bool v) { o.fmtj().fmwx(v); return o; }
    /// <summary>
    /// Uses the same setter as SetResolver, with a predicate that returns true for every input.
    /// </summary>
    public static ConfigTarget UseDefaults(this ConfigTarget o) { o.fmtj().fmxh(new ConfigTarget.Resolver(e => true)); return o; }
    public static ConfigTarget SetResolver(this ConfigTarget o, ConfigTarget.Resolver v) { o.fmtj().fmxh(v); return o; }
    /// <summary>
    /// A null candidate is skipped, so no null is added to the list through this method.
    /// </summary>
    public static ConfigTarget AddCandidate(this ConfigTarget o, ActionHandlerBase v) { if (v != null) { o.fmth().fmvf().Add(v); } return o; }
    public static ConfigTarget RemoveCandidates(this ConfigTarget o, Predicate<ActionHandlerBase> v) { o.fmth().fmvf().RemoveAll(v); return o; }
    public static ConfigTarget SetTimeout(this ConfigTarget o, TimeSpan v) { o.fmth().fmvm(v); return o; }
    public static ConfigTarget SetBufferSize(this ConfigTarget o, uint v) { o.fmth().fmvo(v); return o; }
    public static ConfigTarget SetPriority(this ConfigTarget o, int v) { o.fmuf().fmxz(v); return o; }
    public static ConfigTarget SetContext(this ConfigTarget o, ITryParser v) { o.fmua(v); return o; }
    public static ConfigTarget AddCallback(this ConfigTarget o, Action<Message> v) { o.fmtf().Add(v); return o; }

    public static ConfigTarget AddNamedFlag(this ConfigTarget o, string v, bool b) => o.AddDirective(new NamedFlag(v, b));
    public static ConfigTarget AddDirective(this ConfigTarget o, IResolver2 v) { o.fmtp().fmuz(v); return o; }
}

internal sealed class ScopedResource : DisposableBase
{
    /// <summary>
    /// Both flags are volatile, so a write on one thread is visible to reads on others without a
    /// lock.
    /// </summary>
    private volatile bool _disposed;
    private volatile bool _acquired;

    internal bool IsDisposed() => _disposed;
    internal bool IsAcquired() => _acquired;

    /// <summary>
    /// The type's full name becomes the object name in the ObjectDisposedException.
    /// </summary>
    public System.IDisposable Acquire<T>() => this.Acquire(typeof(T).FullName);
    public System.IDisposable Acquire(string m)
    {
        if (_disposed) throw new System.ObjectDisposedException(m);
        _acquired = true;
        // The handle is this object, so disposing it disposes the whole resource and any later
        // Acquire throws.
        return this;
    }
    protected override void Dispose(bool d)
    {
        // Flags change only when d is true; a call with d false leaves both unchanged.
        if (d) { _acquired = false; _disposed = true; }
    }
}
