/*
 * Builds an error object from an integer code and an inner exception.
 */
using System;
internal interface IErrorFactory
{
    object CreateError(int code, Exception innerException);
}
