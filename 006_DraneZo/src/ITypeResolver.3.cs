using DraneZo;

internal interface ITypeResolver {
    /// <summary>
    /// Uses the try pattern: result is meaningful only when the method returns true. The fallback
    /// delegate has the same owner-and-type shape.
    /// </summary>
    bool TryResolve(IOwnerContainer owner, System.Type type, System.Func<IOwnerContainer,System.Type,object> fallback, out object result);
}
