/*
 * Tests a type during deserialization, given a factory, and returns an object through result.
 */
using System;

internal interface IPredicate
{
    bool Test(DeserializeContext context, System.Type type, System.Func<DeserializeContext, System.Type, object> factory, out object result);
}
