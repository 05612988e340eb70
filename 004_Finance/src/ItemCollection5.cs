/*
 * Holds ExpiringValue items in a plain Collection with no extra behaviour.
 */
using System.Collections.ObjectModel;

internal sealed class ItemCollection5 : System.Collections.ObjectModel.Collection<ExpiringValue> {
    public ItemCollection5() {
    }
}
