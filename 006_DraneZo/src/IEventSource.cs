/*
 * Observer-style source: Subscribe registers an IObserver<T> and returns an IDisposable, following
 * the IObservable<T> pattern.
 */
using System;


internal interface IEventSource<T> {
  IDisposable Subscribe (IObserver<T> observer) ; 
}
