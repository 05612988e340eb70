/*
 * Turns an INotifyPropertyChanged source into an observable. Each Subscribe call attaches its own
 * handler, which wraps the sender and the arguments in an Event and passes it to the observer.
 * Disposing the returned object detaches that handler.
 */
using System;
using System.ComponentModel;

internal sealed class PropertyChangedObservable
{
    public static IStyleOwner<Event<PropertyChangedEventArgs>> ToObservable(INotifyPropertyChanged target)
    {
        return new PropertyChangedSubscription(target);
    }

    private sealed class PropertyChangedSubscription : IStyleOwner<Event<PropertyChangedEventArgs>>
    {
        private readonly INotifyPropertyChanged target;

        public PropertyChangedSubscription(INotifyPropertyChanged target)
        {
            this.target = target;
        }

        public IDisposable Subscribe(EventHandlerRef<Event<PropertyChangedEventArgs>> observer)
        {
            PropertyChangedEventHandler handler = (o, args) =>
            {
                observer.OnNext(new Event<PropertyChangedEventArgs>(o, args));
            };
            target.PropertyChanged += handler;
            // The same delegate instance is removed, so only this subscription ends.
            return Disposable.Create(() => target.PropertyChanged -= handler);
        }
    }
}
