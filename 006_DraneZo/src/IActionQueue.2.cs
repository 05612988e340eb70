/*
 * Contract to enqueue and dequeue callbacks that each take one object argument.
 */
using System;

internal interface IActionQueue
{
    void Enqueue(System.Action<object> action);
    void Dequeue(System.Action<object> action);
}
