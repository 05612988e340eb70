/*
 * Render overloads that turn a single stream, a list or an array, plus an optional timeout and
 * filter, into one call carrying an IStyleSource, a CancellationToken, a Stream array and a
 * NameFilter2. Timeout overloads create a CancellationTokenSource per call and hand it to
 * CancellationHelper.bivb only for non-negative timeouts. That source is disposed when the call
 * returns. Overloads without a timeout pass -1 ms, which skips bivb. The params overloads supply a
 * new IStyleSource, and overloads without a filter pass null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal sealed partial class StreamRenderer2 : Renderer3<Stream>
{
	public override void Render(IRenderContext context, TimeSpan timeout, params Stream[] streams)
	{
		using CancellationTokenSource tokenSource = new CancellationTokenSource();
		// Zero counts as non-negative, so a zero timeout still goes to bivb; a negative value
		// leaves the source without a timed cancellation.
		if (timeout.TotalMilliseconds >= 0.0)
		{
			CancellationHelper.bivb(tokenSource, timeout);
		}
		Render(context, new IStyleSource(), tokenSource.Token, streams);
	}

	/// <summary>
	/// The caller owns this token, so no source is created or disposed here.
	/// </summary>
	public override void Render(IRenderContext context, CancellationToken cancellationToken, params Stream[] streams)
	{
		Render(context, new IStyleSource(), cancellationToken, streams);
	}

	public void Render(IRenderContext context, Stream stream, IStyleSource style)
	{
		// -1 ms gives TotalMilliseconds of -1, so the timeout overload schedules nothing.
		Render(context, stream, style, TimeSpan.FromMilliseconds(-1.0));
	}

	public void Render(IRenderContext context, Stream stream, IStyleSource style, TimeSpan timeout)
	{
		using (CancellationTokenSource tokenSource = new CancellationTokenSource())
		{
			if (timeout.TotalMilliseconds >= 0.0)
			{
				CancellationHelper.bivb(tokenSource, timeout);
			}
			Render(context, style, tokenSource.Token, stream);
		}
	}

	public void Render(IRenderContext context, IList<Stream> streams, IStyleSource style)
	{
		Render(context, streams, style, TimeSpan.FromMilliseconds(-1.0));
	}

	public void Render(IRenderContext context, IList<Stream> streams, IStyleSource style, TimeSpan timeout)
	{
		// The list is copied into an array at call time so the array-taking overload receives a
		// fixed snapshot of its items.
		Stream[] array = new Stream[streams.Count];
		streams.CopyTo(array, 0);
		using CancellationTokenSource tokenSource = new CancellationTokenSource();
		if (timeout.TotalMilliseconds >= 0.0)
		{
			CancellationHelper.bivb(tokenSource, timeout);
		}
		Render(context, style, tokenSource.Token, array);
	}

	[Priority(PriorityLevel.Low)]
	public void Render(IRenderContext context, Stream stream, IStyleSource style, NameFilter2 filter)
	{
		Render(context, stream, style, filter, TimeSpan.FromMilliseconds(-1.0));
	}

	[Priority(PriorityLevel.Low)]
	public void Render(IRenderContext context, Stream stream, IStyleSource style, NameFilter2 filter, TimeSpan timeout)
	{
		using CancellationTokenSource tokenSource = new CancellationTokenSource();
		if (timeout.TotalMilliseconds >= 0.0)
		{
			CancellationHelper.bivb(tokenSource, timeout);
		}
		Render(context, style, tokenSource.Token, new Stream[1] { stream }, filter);
	}

	[Priority(PriorityLevel.Low)]
	public void Render(IRenderContext context, IList<Stream> streams, IStyleSource style, NameFilter2 filter)
	{
		Render(context, streams, style, filter, TimeSpan.FromMilliseconds(-1.0));
	}

	[Priority(PriorityLevel.Low)]
	public void Render(IRenderContext context, IList<Stream> streams, IStyleSource style, NameFilter2 filter, TimeSpan timeout)
	{
		Stream[] array = new Stream[streams.Count];
		streams.CopyTo(array, 0);
		using CancellationTokenSource tokenSource = new CancellationTokenSource();
		if (timeout.TotalMilliseconds >= 0.0)
		{
			CancellationHelper.bivb(tokenSource, timeout);
		}
		Render(context, style, tokenSource.Token, array, filter);
	}

	private void Render(IRenderContext context, IStyleSource style, CancellationToken cancellationToken, params Stream[] streams)
	{
		// The cast binds the call to the overload that takes a NameFilter2, passing a null filter.
		Render(context, style, cancellationToken, streams, (NameFilter2)null);
	}
}
