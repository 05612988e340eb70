/// <summary>
/// Lazily creates one T0 per closed generic type: the nested holder's static constructor runs once,
/// on the first GetInstance call, and builds it with Activator.CreateInstance.
/// </summary>
internal class Singleton<T0> where T0 : class, new() {
    internal Singleton() {
    }
    public static T0 GetInstance() {
        return Singleton<T0>.InstanceHolder.Instance;
    }

    protected sealed class InstanceHolder {
        internal static readonly T0 Instance;
        static InstanceHolder() {
            Singleton<T0>.InstanceHolder.Instance = System.Activator.CreateInstance<T0>();
        }
        protected InstanceHolder() {
        }
    }
}
