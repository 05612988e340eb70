/*
 * Exposes parts of a RefExpression through sheet-info accessors; the constructor rejects a null
 * expression. GetSheetNumber adds 1 to the provider's axfx, so 0 is reported as 1. The base
 * class's name source is the same map that GetFormatInfo returns.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class SheetInfoAdapter : KeyedSetProvider
	{
		internal readonly RefExpression source;

		public SheetInfoAdapter(RefExpression expression)
		{
			source = expression ?? throw new ArgumentNullException(StringTable.xjd(-301833942));
		}

		public int GetSheetNumber()
		{
			return source.GetProvider().axfx() + 1;
		}

		public OptionsHolder GetOptions()
		{
			return new OptionsHolder(source.GetFirst());
		}

		public DateTime GetModifiedDate()
		{
			return source.GetSecond().qjn();
		}

		public OrderedKeyMap GetFormatInfo()
		{
			return source.GetOptions();
		}

		protected override OrderedKeyMap GetNameSource()
		{
			return GetFormatInfo();
		}
	}
}
