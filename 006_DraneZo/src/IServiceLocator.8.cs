/*
 * Looks up a service object by its Type and returns it as object.
 */
using System;

internal interface IServiceLocator
{
    object GetService(Type p0);
}
