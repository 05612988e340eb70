/*
 * Produces the fixed list of ConversionHandler objects for ConversionsProvider as a lazy sequence.
 * Each object is created new when it is reached, so every enumeration gets its own instances. None
 * of these objects take settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal static partial class ConversionsProvider
{
	private sealed partial class ObjectListEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public ObjectListEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields eight handlers in order: ConversionRouter, WatermarkStamper, ZoomConverter,
		/// GrayscaleProcessor, RotationHandlers, PdfOptimizer, Divider, and EncryptionConverter; on
		/// the ninth call state is 8, which sets -1 and returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					// -1 is written before each object is created, so an exception there leaves
					// the enumerator finished.
					state = -1;
					current = new ConversionRouter();
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new WatermarkStamper();
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new ZoomConverter();
					state = 3;
					return true;
				case 3:
					state = -1;
					current = new GrayscaleProcessor();
					state = 4;
					return true;
				case 4:
					state = -1;
					current = new RotationHandlers();
					state = 5;
					return true;
				case 5:
					state = -1;
					current = new PdfOptimizer();
					state = 6;
					return true;
				case 6:
					state = -1;
					current = new Divider();
					state = 7;
					return true;
				case 7:
					state = -1;
					current = new EncryptionConverter();
					state = 8;
					return true;
				case 8:
					state = -1;
					return false;
				default:
					return false;
			}
		}
	}
}
