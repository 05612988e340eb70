/*
 * Collects the disposables returned when each tracked document enters a session scope bound to one
 * plot surface, and disposes them in tracking order.
 */
using System.Collections.Generic;
using System;

internal sealed class DisposableTracker
{
    private readonly SessionScope sessionScope;
    private readonly List<IDisposable> disposables = new List<IDisposable>();
    
    internal DisposableTracker(PlotSurface surface)
    {
		sessionScope = new SessionScope(surface);
    }
    
    internal void Track(DomDocument document)
    {
		disposables
			.Add(
			sessionScope.Enter(document));
    }
    
    internal void DisposeAll()
    {
		foreach (var disposable in disposables)
		{
			disposable.Dispose();
		}
		
		// Clearing afterwards makes a second DisposeAll do nothing; an exception from one Dispose
		// stops the loop before the clear.
		disposables.Clear();
    }
}
