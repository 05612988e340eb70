using System;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal abstract class Renderer3<T0> : RenderableBase
{
    /// <summary>
    /// Every non-abstract overload below ends in the TimeSpan form; none of them reaches the
    /// CancellationToken form.
    /// </summary>
    public abstract void Render(IRenderContext page, TimeSpan timeout, params T0[] elements);
    public abstract void Render(IRenderContext page, CancellationToken token, params T0[] elements);

    /// <summary>
    /// タイムアウトなしで、単一の要素をページに描画します。
    /// </summary>
    /// <param name="page">描画先の <see cref="IRenderContext" />。</param>
    /// <param name="element">レンダリングする単一の要素。</param>
    public void Render(IRenderContext page, T0 element)
    {
        // -1 ms is the value of Timeout.InfiniteTimeSpan, the usual sign for waiting without
        // limit.
        Render(page, element, TimeSpan.FromMilliseconds(-1.0));
    }

    /// <summary>
    /// タイムアウト時間を指定して、単一の要素をページに描画します。
    /// </summary>
    /// <param name="page">描画先の <see cref="IRenderContext" />。</param>
    /// <param name="element">レンダリングする単一の要素。</param>
    /// <param name="timeout">ページがレンダリングされるまで待機する時間。</param>
    public void Render(IRenderContext page, T0 element, TimeSpan timeout)
    {
        // A single element is passed on as a one-element array.
        Render(page, timeout, new T0[1] { element });
    }

    /// <summary>
    /// タイムアウト時間（ミリ秒）を指定して、単一の要素をページに描画します。
    /// </summary>
    /// <param name="page">描画先の <see cref="IRenderContext" />。</param>
    /// <param name="element">レンダリングする単一の要素。</param>
    /// <param name="millisecondsTimeout">ページがレンダリングされるまで待機する時間（ミリ秒）。</param>
    public void Render(IRenderContext page, T0 element, int millisecondsTimeout)
    {
        // Passing -1 gives the same unlimited wait used by the overloads that take no timeout.
        Render(page, element, TimeSpan.FromMilliseconds(millisecondsTimeout));
    }

    /// <summary>
    /// タイムアウトなしで、複数の要素をページに描画します。
    /// </summary>
    /// <param name="page">描画先の <see cref="IRenderContext" />。</param>
    /// <param name="elements">レンダリングする要素の配列。</param>
    public void Render(IRenderContext page, params T0[] elements)
    {
        Render(page, TimeSpan.FromMilliseconds(-1.0), elements);
    }

    /// <summary>
    /// タイムアウト時間（ミリ秒）を指定して、複数の要素をページに描画します。
    /// </summary>
    /// <param name="page">描画先の <see cref="IRenderContext" />。</param>
    /// <param name="timeout">ページがレンダリングされるまで待機する時間（ミリ秒）。</param>
    /// <param name="elements">レンダリングする要素の配列。</param>
    public void Render(IRenderContext page, int timeout, params T0[] elements)
    {
        Render(page, TimeSpan.FromMilliseconds(timeout), elements);
    }
}
