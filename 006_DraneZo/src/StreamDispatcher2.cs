/*
 * Feeds handlers and text pieces to a document writer, holding back whatever cannot be written
 * yet. The constructor creates and attaches the writer and starts output. Submit processes a
 * resolved handler at once while the writer is open and otherwise queues it. Each submission then
 * drains the queue, and deferred text is released once the writer is open or nothing is pending.
 * Finish forces out the queued handlers, then the deferred and trailing text, and flushes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal sealed class StreamDispatcher2 : ServiceHost
{
	protected IDocumentWriter processor;

	protected List<Handler3> pendingItems = new List<Handler3>();

	private List<ISizedText> deferredTexts = new List<ISizedText>();

	private List<ISizedText> trailingTexts = new List<ISizedText>();

	public StreamDispatcher2(ColorValue4 owner, string name, DocumentHandle document, Stream output)
	{
		processor = owner.GetWriterFactory().CreateWriter(owner, name);
		try
		{
			processor.Attach(document);
			// The document is attached before its validity is checked. Invalid documents and I/O
			// failures both surface as UnsupportedException.
			if (!document.IsValid())
			{
				throw new UnsupportedException(StringTable5.Lookup(-843594507));
			}
			processor.Write(output);
		}
		catch (IOException ex)
		{
			throw new UnsupportedException(ex.Message);
		}
	}

	public override void SetCulture(CultureInfo culture)
	{
		processor.SetCulture(culture);
	}

	public override void StartAction(ActionRecord annot)
	{
		base.StartAction(annot);
		if (processor.IsOpen())
		{
			processor.StartAction(GetCurrentAction());
		}
	}

	public override void Submit(Handler3 handler)
	{
		base.Submit(handler);
		if (processor.IsOpen() && handler.IsResolved())
		{
			if (!processor.IsOpen() && handler.GetAction().IsFirst(handler))
			{
				processor.StartAction(GetCurrentAction());
			}
			try
			{
				processor.Process(handler);
			}
			catch (IOException ex)
			{
				// I/O errors are reported to listeners and processing continues. An
				// UnsupportedException becomes an InvalidOperationException naming the handler.
				ErrorListeners.For(processor.GetContext().GetOwner()).OnError(this, ex);
			}
			catch (UnsupportedException ex2)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-843594430) + ex2.GetType().Name + StringTable5.Lookup(-845016053) + StringTable5.Lookup(-843594588) + handler.GetName());
			}
			handler.Release();
		}
		else
		{
			Enqueue(handler);
		}
		if (DrainQueue(handler, false))
		{
			WriteAll(deferredTexts);
			deferredTexts.Clear();
		}
	}

	protected bool DrainQueue(Handler3 handler, bool force)
	{
		IValueCell<Handler3> iterator = new ListIterator<Handler3>(pendingItems);
		while (iterator.HasValue())
		{
			Handler3 item = iterator.GetValue();
			// With force set, as Finish does, unresolved handlers are processed too. Without it, a
			// closed writer stops the walk at the first unresolved handler, which keeps later
			// handlers queued behind it.
			if (item.IsResolved() || force)
			{
				if (!processor.IsOpen() && item.GetAction().IsFirst(item))
				{
					processor.StartAction(item.GetAction());
				}
				ProcessItem(item);
				item.Release();
				iterator.Clear();
			}
			else if (!processor.IsOpen())
			{
				break;
			}
		}
		// True when the writer is open or the queue is empty; Submit treats this as its cue to
		// write the deferred text.
		return processor.IsOpen() || pendingItems.Count == 0;
	}

	protected void ProcessItem(Handler3 handler)
	{
		processor.Process(handler);
		if (!handler.IsResolved())
		{
			string[] warnings = handler.GetWarnings();
			foreach (string warning in warnings)
			{
				Loggers.For(processor.GetContext().GetOwner()).LogDebug(this, handler.GetName(), warning);
			}
		}
	}

	protected void Enqueue(Handler3 handler)
	{
		if (processor.IsOpen())
		{
			processor.Announce(handler);
		}
		pendingItems.Add(handler);
	}

	public override void AddText(ISizedText text)
	{
		// Position 0 is written at once, 1 waits for a successful drain or Finish, and 2 waits for
		// Finish; any other value throws.
		switch (text.GetPosition())
		{
		case 0:
			processor.WriteText(text);
			break;
		case 1:
			deferredTexts.Add(text);
			break;
		case 2:
			trailingTexts.Add(text);
			break;
		default:
			throw new Exception();
		}
	}

	private void WriteAll(List<ISizedText> texts)
	{
		foreach (ISizedText text in texts)
		{
			processor.WriteText(text);
		}
	}

	public override void Finish()
	{
		DrainQueue(null, true);
		WriteAll(deferredTexts);
		deferredTexts.Clear();
		WriteAll(trailingTexts);
		try
		{
			processor.Flush();
		}
		catch (IOException ex)
		{
			throw new WriterException(ex.Message);
		}
	}
}
