/*
 * Builds an error object from a numeric code, wrapping an inner exception.
 */
using System;

internal interface IErrorFactory
{
    object Create(int code, Exception innerException);
}
