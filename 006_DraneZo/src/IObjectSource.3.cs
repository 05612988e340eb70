/*
 * Creates an Object for type T and reports whether a value is present.
 */
using System;

internal interface IObjectSource : aaei, wuk {
    Object Create<T>();
    bool HasValue();
    Object GetValue();
}
