/*
 * Names a list of ConversionState5 items; it adds nothing to List<T>.
 */
using System.Collections.Generic;

internal sealed class ItemCollection : List<ConversionState5>
{
}
