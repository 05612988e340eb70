/*
 * Presents a loaded UUE archive as one unnamed entry, which holds the archive's entire decoded
 * content as a rewound in-memory stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Aspose.Zip.Uue;

internal sealed partial class UueArchiveSource : LoadedDocument<UueArchive>, IArchiveDocument, IDocumentSource, IDocument, IDisposable, IDisposableDocument
{
	private sealed partial class UueEntryEnumerator : IEnumerable<ArchiveEntry2>, IEnumerable, IEnumerator<ArchiveEntry2>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public UueEntryEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			// The first call extracts the whole document into memory and yields it with an empty
			// name. The second call returns false.
			switch (state)
			{
				case 0:
					state = -1;
					MemoryStream stream = new MemoryStream();
					owner.GetDocument().Extract(stream);
					// Rewinding lets the consumer read from the first byte that Extract wrote.
					stream.Seek(0L, SeekOrigin.Begin);
					current = new NamedStream2(string.Empty, stream);
					state = 1;
					return true;
				case 1:
					state = -1;
					return false;
			}
			return false;
		}
	}
}
