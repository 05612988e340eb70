/// <summary>
/// Forwards an owner, document and page layout to DisposableFactory3 and returns the disposable it
/// builds.
/// </summary>
internal static class Subscriptions
{
	internal static class SubscriptionFactory
	{
		public static System.IDisposable CreateSubscription(DisposableBase2 owner, DomDocument document, PageFlowLayout layout)
		{
			return DisposableFactory3.CreateDisposable(owner, document, layout);
		}
	}
}
