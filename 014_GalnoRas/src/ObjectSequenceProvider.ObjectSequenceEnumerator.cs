/*
 * Produces a fixed lazy sequence of four ConversionHandler objects for ObjectSequenceProvider. The
 * sequence uses the enumerator's own settings field rather than an owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal static partial class ObjectSequenceProvider
{
	private sealed partial class ObjectSequenceEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public ObjectSequenceEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields a PagedImageConverter built from settings, then WatermarkProcessor3,
		/// ZoomConverter, and EncryptionConverter; the fifth call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new PagedImageConverter(settings);
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new WatermarkProcessor3();
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new ZoomConverter();
					state = 3;
					return true;
				case 3:
					state = -1;
					current = new EncryptionConverter();
					state = 4;
					return true;
				case 4:
					state = -1;
					return false;
				default:
					return false;
			}
		}
	}
}
