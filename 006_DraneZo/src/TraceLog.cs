/*
 * Writes formatted trace lines to a shared, replaceable TextWriter, with writes and writer changes
 * serialised on one lock object.
 */
using System.IO;
using System.Threading;

internal sealed class TraceLog
{
	// Fields
	private static TextWriter writer;
	private static object syncRoot = new object();

	// Methods
	public static TextWriter GetWriter()
	{
		return writer;
	}

	public static void SetWriter(TextWriter value)
	{
		object lockObject = syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(lockObject, ref flag);
			writer = value;
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(lockObject);
			}
		}
	}

	public static void WriteEntry(string message, object source)
	{
		WriteEntry(message, source, Thread.CurrentThread.ManagedThreadId);
	}

	/// <summary>
	/// source must not be null, since its type name goes into the line; if no writer is set, the
	/// entry is dropped.
	/// </summary>
	public static void WriteEntry(string message, object source, int threadId)
	{
		if (writer == null)
		{
			return;
		}

		// If the thread is interrupted while blocked on the lock, the loop retries instead of
		// losing the entry.
		while (true)
		{
			try
			{
				object lockObject = syncRoot;
				bool flag = false;
				try
				{
					Monitor.Enter(lockObject, ref flag);
					// Checked again under the lock because SetWriter may clear the writer after
					// the unlocked check above.
					if (writer == null)
					{
						return;
					}
					writer.WriteLine(string.Format("[{0}] THR_{1}: {2}", source.GetType().Name, threadId, message));
					// Flushing each entry pushes the line out at once rather than leaving it in
					// the writer's buffer.
					writer.Flush();
					return;
				}
				finally
				{
					if (flag)
					{
						Monitor.Exit(lockObject);
					}
				}
			}
			catch (ThreadInterruptedException)
			{
			}
		}
	}
}
