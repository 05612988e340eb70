/*
 * Wraps a DataStore built from the constructor's arguments and answers index lookups by passing
 * them to its gsia method.
 */
using System;

internal sealed class StringLookup2 {
    private DataStore store;

    public StringLookup2(String name, int first, int second, int third, String text1, String text2, String text3)
            {
        store = new DataStore(name, first, second, third, text1, text2, text3);
    }

    public String LookupString(int index)
            {
        return store.gsia(index);
    }
}
