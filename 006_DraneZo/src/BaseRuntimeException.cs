/*
 * Abstract system exception whose subclasses expose the value they carry as a boxed object.
 */
using System;
internal abstract class BaseRuntimeException : System.SystemException
{
public abstract object GetBoxedValue();
}
