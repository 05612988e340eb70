/// <summary>
/// Fluent builder: each Include method takes a type argument that has a public parameterless
/// constructor and returns the builder, so calls can chain.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal interface IEntityBuilder {
    IEntityBuilder Include<T>() where T : ParseRuleBase, new();
    IEntityBuilder IncludeInline<T>() where T : InlineParser, new();
    IEntityBuilder IncludeRelated<T>() where T : EntityExtension, new();
}
