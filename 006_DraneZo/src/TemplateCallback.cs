/// <summary>
/// Delegate called with a name, a ytv target and ytv arguments, which returns a ytv.
/// </summary>
internal delegate ytv TemplateCallback(string name, ytv target, ytv[] arguments);
