/*
 * Supplies the conversion handler list as a new ObjectListEnumerator created with -2.
 */
using System.Collections.Generic;


#nullable enable
internal static partial class ConversionsProvider
{
	public static IEnumerable<ConversionHandler> GetConversions()
	{
		return new ObjectListEnumerator(-2);
	}
}
