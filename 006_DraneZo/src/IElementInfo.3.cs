/// <summary>
/// Describes an element by kind, name, display name, value type, default, help text and required
/// flag.
/// </summary>
internal interface IElementInfo { rdo GetKind(); bool IsRequired(); string GetDisplayName(); qll GetValueType(); string GetName(); string GetDefaultValue(); string GetHelpText(); }
