/// <summary>
/// Groups static helpers that forward subscription requests to NameSubscriber, DisposableFactory
/// and HandlerBinder. Requests go by name, by index or by a handler binding triple, and each helper
/// returns the IDisposable produced by the call it forwards to.
/// </summary>
internal static class SubscriptionFactory2 {
    internal static class SubscriptionHelpers {
        public static System.IDisposable SubscribeByName(object source, object target, string name) {
            return NameSubscriber.Subscribe(source, target, name);
        }
        public static System.IDisposable SubscribeByIndex(object source, object target, int index) {
            return DisposableFactory.CreateScope(source, target, index);
        }
    }
    internal static class DelegateSubscriptions {
        public static System.IDisposable SubscribeHandler(Triple2<TreeNode18, ValueProvider, System.Func<TreeNode18, ValueProvider, StepEnumerator>> binding) {
            return HandlerBinder.CreateBinding(binding);
        }
    }
}
