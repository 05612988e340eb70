/*
 * Both Render overloads copy the Context4 arguments into a new DocumentContext array. They pass
 * that array, with a null Element6 array, to the four-argument Render. The TimeSpan overload first
 * creates a CancellationTokenSource, which is disposed once that call returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class DocumentRenderer : Renderer3<Context4>
{
    public override void Render(IRenderContext context, TimeSpan timeSpan, params Context4[] args)
    {
        using (CancellationTokenSource source = new CancellationTokenSource())
        {
            // A negative span passes the token on without calling bivb.
            if (timeSpan.TotalMilliseconds >= 0.0)
            {
                CancellationHelper.bivb(source, timeSpan);
            }

            DocumentContext[] array = new DocumentContext[args.Length];
            args.CopyTo(array, 0);
            Render(context, source.Token, (Element6[])null, array);
        }
    }

    public override void Render(IRenderContext context, CancellationToken cancellationToken, params Context4[] args)
    {
        DocumentContext[] array = new DocumentContext[args.Length];
        args.CopyTo(array, 0);
        Render(context, cancellationToken, (Element6[])null, array);
    }
}
