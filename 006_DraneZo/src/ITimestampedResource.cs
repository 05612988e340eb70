/*
 * Disposable resource whose creation time, age and owner segment each come as a getter and setter
 * pair.
 */
using System;

internal interface ITimestampedResource : IDisposable
{
    DateTime Created();

    void Created(DateTime created);

    TimeSpan Age();

    void Age(TimeSpan age);

    IStringSegment Owner();

    void Owner(IStringSegment owner);
}
