/*
 * Abstract base with one method that takes an IFactory4 of a reference type T and returns a
 * ValueHolder of T.
 */
using System;

abstract class ConverterBase
{
    public abstract ValueHolder<T> Convert<T>(IFactory4<T> factory) where T : class;
}
