using System;

namespace Documentize.Plugin.Shared;

/// <summary>
/// Marks an options-DTO property as a CLI option. Name defaults to the property's kebab-case
/// (e.g. RemoveJavaScript -> remove-java-script). Use for primitive + string[] + List&lt;string&gt;
/// properties; leave complex per-task objects bindable only via the base64 JSON path.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class CliOptionAttribute : Attribute
{
    /// <summary>
    /// A null name makes the option name come from the property name in kebab case.
    /// </summary>
    public CliOptionAttribute(string name = null)
    {
        Name = name;
    }

    /// <summary>Explicit option name (without leading dashes). Null = derived from property name.</summary>
    public string Name { get; }

    /// <summary>Optional alternative option name (without leading dashes).</summary>
    public string Alias { get; set; }

    /// <summary>
    /// Required is enforced only on the command-line path; base64 JSON skips this check.
    /// </summary>
    public bool Required { get; set; }

    /// <summary>Help text shown in the auto-generated help block.</summary>
    public string Help { get; set; }
}
