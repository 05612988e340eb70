/*
 * Receives TransformData through one Notify method.
 */
using DraneZo;
using System;

internal interface IObserver
{
    void Notify(
		TransformData p0);
}
