/*
 * Creates an error object from an int code and an inner exception.
 */
using System;
internal interface IErrorFactory
{
object Create(int code, System.Exception innerException);
}
