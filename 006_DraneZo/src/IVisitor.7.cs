/*
 * Visitor over descriptors that carries a caller-chosen TState through every call. The Visit
 * methods that return bool give the visitor a result for each step, while BeginVisit and EndVisit
 * are a void pair.
 */
#pragma warning disable 1591

internal interface IVisitor<TState>
{
    bool VisitDescriptor(IDescriptor descriptor, TState state);

    /// <summary>
    /// The two VisitMember overloads differ in the type of the first argument: an owning
    /// IDescriptor or an IAttributeInfo.
    /// </summary>
    bool VisitMember(IDescriptor owner, IDescriptor member, TState state);

    bool VisitMember(IAttributeInfo attribute, IDescriptor member, TState state);

    void BeginVisit(IDescriptor descriptor, TState state);

    void VisitConversion(IDescriptor descriptor, System.Type sourceType, System.Type targetType, TState state);

    void EndVisit(IDescriptor descriptor, TState state);

    void VisitType(IDescriptor descriptor, System.Type type, TState state);

    void VisitValue(IDescriptor descriptor, TState state);
}
