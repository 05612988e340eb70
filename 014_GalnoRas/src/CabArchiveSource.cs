/*
 * Streams the entries of a loaded CAB archive one at a time, each extracted whole into a rewound
 * MemoryStream and wrapped with the entry's name. The inner entry enumerator is opened on the
 * first MoveNext and released once the entries run out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Aspose.Zip.Cab;

internal sealed partial class CabArchiveSource : LoadedDocument<CabArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument, IDocumentLoader
{
	private sealed partial class CabEntryEnumerator : IEnumerable<ArchiveEntry2>, IEnumerable, IEnumerator<ArchiveEntry2>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public CabEntryEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			// completed stays false only if an exception escapes, and in that case the finally
			// block disposes this enumerator.
			bool completed = false;
			try
			{
				switch (state)
				{
					case 0:
						state = -1;
						entryEnumerator = owner.GetDocument().Entries.GetEnumerator();
						// -3 marks that entryEnumerator is open, and case 1 restores it when a
						// later call resumes.
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
				}

				if (entryEnumerator.MoveNext())
				{
					CabEntry cabEntry = entryEnumerator.Current;
					// Each entry is held fully in memory, so a large entry costs its full size
					// until the consumer releases the stream.
					MemoryStream memoryStream = new MemoryStream();
					cabEntry.Extract(memoryStream);
					memoryStream.Seek(0L, SeekOrigin.Begin);
					current = new NamedStream2(cabEntry.Name, memoryStream);
					state = 1;
					completed = true;
					return true;
				}

				// Once the entries are exhausted, the inner enumerator is released and nulled, and
				// state is left at -3.
				DisposeEntryEnumerator();
				entryEnumerator = null;
				completed = true;
				return false;
			}
			finally
			{
				if (!completed)
				{
					((IDisposable)this).Dispose();
				}
			}
		}
	}
}
