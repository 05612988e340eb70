/// <summary>
/// Looks up handles for an owner by a dqi key or an object key and reports success; Validate checks
/// a handle.
/// </summary>
internal interface ITryResolver {
    bool TryGetValue(ConversionOwner owner, dqi key, out HandleBase handle);
    bool TryGetValueRef(ConversionOwner owner, dqi key, ref HandleBase handle);
    bool TryResolve(ConversionOwner owner, object key, out HandleBase handle);
    bool Validate(HandleBase handle);
}
