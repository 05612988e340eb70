/// <summary>
/// Creates an instance for a type argument and reports readiness through IsReady.
/// </summary>
internal interface IFactory : IBaseCollection, IValueProvider2 {
    object CreateInstance<T>();
    bool IsReady();
}
