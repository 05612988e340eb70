/*
 * A TaggedValue list with ordered, index-based access and no added behaviour.
 */
using Aspose.Finance.Xbrl;

internal sealed class ItemCollection : System.Collections.ObjectModel.Collection<TaggedValue>
{
}
