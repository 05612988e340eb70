/*
 * Wraps an Array as a ValueBase, exposing it both as the typed Data property and as the untyped
 * Payload, whose setter casts to Array.
 */
using System;
namespace GalnoRas.Metadata.Internal
{
	internal sealed class ArrayHolder : ValueBase
	{
		private Array data;

		public Array Data
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}

		public override object Payload
		{
			get
			{
				return Data;
			}
			set
			{
				Data = (Array)value;
			}
		}

		public override ValueBase Clone()
		{
			ArrayHolder arrayHolder = new ArrayHolder();
			// Only the array reference is copied, so the clone and the original share the same
			// elements.
			arrayHolder.Data = data;
			arrayHolder.hpy(lmz());
			return arrayHolder;
		}

		public override ValueBase CopyFrom(ValueBase source)
		{
			hpy(source.lmz());
			// Only a source whose hpy() returns 0 (an ArrayHolder) or 17 (an ObjectHolder) is
			// accepted; any other value throws, after hpy has already run.
			switch (source.hpy())
			{
			default:
				throw new ArgumentOutOfRangeException();
			case 0:
				Data = ((ArrayHolder)source).Data;
				break;
			case 17:
				Data = (Array)((ObjectHolder)source).GetValue();
				break;
			}
			return this;
		}
	}
}
