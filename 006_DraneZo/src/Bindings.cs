/*
 * Static pass-throughs, each returning an IDisposable: one subscribes a delegate holder through
 * Subscriber2, and two open a scope for an owner and target, keyed by a name or by an index.
 */
using System;

internal static class Bindings
{
		internal static class SubscriptionFactory
		{
  public static IDisposable Subscribe(DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>> holder)
  {
    return Subscriber2.cgzj(holder);
  }
		}

		internal static class ScopeFactory
		{
  public static IDisposable CreateScope(object owner, object target, string name)
  {
    return ScopeProvider.chzp(owner, target, name);
  }

  public static IDisposable CreateIndexedScope(object owner, object target, int index)
  {
    return ObjectDisposableFactory.CreateDisposable(owner, target, index);
  }
		}
}
