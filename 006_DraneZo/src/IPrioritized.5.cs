/*
 * Contract for items that report an integer priority and a value Type.
 */
using System;

internal interface IPrioritized
{
    int GetPriority();
    Type GetValueType();
}
