/*
 * Declares abstract base classes and two delegates. None of the class members has a body, so
 * derived classes supply all behaviour while these types fix the signatures. ScriptHost builds on
 * ScriptObjectBase, RenderBase2 on BrushBase and ValueBucket<T> on NamedBase. EasingBase separates
 * plain interpolation between two numbers from applying a progress value to an indexed animation
 * target.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

internal abstract class ScriptHost : ScriptObjectBase
{
    [SpecialName]
    public abstract ScriptContext Context();

    public abstract void SetValue(string key, object value);

    public abstract void Attach(ContextBase context);

    public abstract void Initialize(Dictionary<string, IPageCollection> values);

    public abstract ScriptObject Load(string name, IDocumentContext context);

    public abstract ScriptObject Load(string name, ScriptScope scope, IDocumentContext context);

    public abstract object Copy(ScriptObject source, IDocumentContext context);

    public abstract object Copy(string name, IDocumentContext context);

    public abstract PropertyBag2 GetRoot();

    public abstract void Invoke(object target, object thisArg, params object[] arguments);

    public abstract string GetString(string key);

    public abstract string Normalize(string value);

    public abstract IHandler<T> Create<T>();

    public abstract PropertyBag2 Find(string name);
}

internal abstract class StreamSource
{
    [ReturnsNew(true)]
    public abstract Stream OpenStream();

    public abstract int GetLength();

    public abstract bool IsAvailable();
}

internal abstract class ResolverBase
{
    /// <summary>
    /// The class constraint limits T to reference types.
    /// </summary>
    public abstract ValueHolder<T> Resolve<T>(IContainer<T> container) where T : class;
}

internal abstract class RenderBase2 : BrushBase
{
    public abstract void Render(IObjectFactory2 factory, IToggleSink sink, IGraphicsCanvas2 canvas);
}

internal abstract class PathRenderer2
{
    protected abstract void DrawPath(PointF[] points, TransformData transform, float width, float height, int mode, float? scale);

    protected abstract string GetLabel();
}

internal abstract class ContentWriter2
{
    public abstract void WriteTo(TextWriter writer);
}

/// <summary>
/// T must be a value type. Add takes the value alone, with one key/value entry, or with an array of
/// entries.
/// </summary>
internal abstract class ValueBucket<T> : NamedBase where T : struct
{
    public abstract void Add(T value);

    public abstract void Add(T value, KeyValuePair<string, object> entry);

    public abstract void Add(T value, KeyValuePair<string, object>[] entries);
}

internal abstract class EasingBase
{
    public abstract double Interpolate(double from, double to);

    public abstract void Apply(AnimationTarget target, int index, double progress);
}

/// <summary>
/// Same shape as Func&lt;TInput, TResult&gt;, but it is a distinct delegate type. The two cannot be
/// assigned to each other without wrapping.
/// </summary>
internal delegate TResult Transformer2<TInput, TResult>(TInput input);

internal delegate void TypeResolvedHandler(object sender, Type type);
