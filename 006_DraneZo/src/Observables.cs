/*
 * Turns an INotifyPropertyChanged source into an observable stream of EventPattern values. Each
 * Subscribe call creates its own Subscription, which forwards every PropertyChanged event to its
 * observer. The Subscription is detached from the source when the returned disposable calls
 * Unsubscribe.
 */
using System;
using System.ComponentModel;

internal sealed class Observables
{
	private sealed class PropertyChangedObservable : ObservableBase<EventPattern<PropertyChangedEventArgs>>
	{
		private INotifyPropertyChanged source;

		public PropertyChangedObservable(INotifyPropertyChanged source)
		{
			this.source = source;
		}

		public IDisposable Subscribe(IObserver<EventPattern<PropertyChangedEventArgs>> observer)
		{
			// Storing the handler delegate lets Unsubscribe remove exactly the instance that was
			// attached, leaving other subscriptions on the same source in place.
			Subscription subscription = new Subscription();
			subscription.Observer = observer;
			subscription.Owner = this;
			subscription.Handler = subscription.OnPropertyChanged;
			source.PropertyChanged += subscription.Handler;
			return Disposable.edfu(subscription.Unsubscribe);
		}

		internal sealed class Subscription
		{
			public IObserver<EventPattern<PropertyChangedEventArgs>> Observer;

			public PropertyChangedObservable Owner;

			public PropertyChangedEventHandler Handler;

			internal void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
			{
				Observer.__n44d6919320e9c9ba8af38d09(new EventPattern<PropertyChangedEventArgs>(sender, e));
			}

			internal void Unsubscribe()
			{
				Owner.source.PropertyChanged -= Handler;
			}
		}
	}
}
