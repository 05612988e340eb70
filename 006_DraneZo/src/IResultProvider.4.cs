/*
 * Result source that returns a T for a ReadContext and a string key.
 */
using System;

interface IResultProvider<T> : IResultSource
{
    T GetResult(ReadContext context, String key);
}
