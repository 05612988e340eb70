/*
 * Produces an Object for the type argument T, on top of two base contracts.
 */
using System;

internal interface IObjectProducer : aaei, wuk {
    Object Produce<T>();
}
