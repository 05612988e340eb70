/*
 * Creates an object for a given Type and returns it untyped, so the caller has to cast it.
 */
using System;

internal interface IInstanceFactory
{
    object Create(Type type);
}
