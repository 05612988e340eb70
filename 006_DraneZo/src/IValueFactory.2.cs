/*
 * Creates an object value for a requested Type.
 */
using System;

interface IValueFactory
{
    object CreateValue(Type type);
}
