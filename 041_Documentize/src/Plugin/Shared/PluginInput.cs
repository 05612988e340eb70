/*
 * Turns a plugin's arguments into a typed options object plus a task ID. The first argument
 * chooses one of two routes: explicit --name value options matched to [CliOption] properties, or a
 * single base64 string of task JSON that is deserialized as a whole. A help flag cuts both routes
 * short after printing help to stdout. User-input problems surface as PluginInputException, and
 * GenerateHelp shares OptionName and TypeLabel with the parser so the help text matches what is
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Documentize.Plugin.Shared;

/// <summary>
/// How a <see cref="PluginInputResult{T}"/> should be handled by the host.
/// Help means the caller printed help to stdout and should exit without running the handler.
/// </summary>
public enum PluginInputKind
{
    /// <summary>Bound from explicit command-line options (or default empty options with no args).</summary>
    CommandLine,

    /// <summary>Bound from a single base64-encoded task JSON argument.</summary>
    Base64,

    /// <summary>Help (-h/--help/-?) was requested; the text has been printed to stdout — exit cleanly.</summary>
    Help
}

public sealed class PluginInputResult<T>
{
    public required PluginInputKind Kind { get; init; }
    public T Options { get; init; }
    public string TaskId { get; init; } = "";
}

/// <summary>
/// Binds plugin options from command-line options or from a single base64-encoded task JSON argument.
/// </summary>
public static class PluginInput
{
    /// <summary>
    /// Keeps public properties and the parameterless constructor through trimming, since binding
    /// uses reflection and new T().
    /// </summary>
    private const DynamicallyAccessedMemberTypes Bindable =
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicParameterlessConstructor;

    public static PluginInputResult<T> Bind<[DynamicallyAccessedMembers(Bindable)] T>(string[] args) where T : new()
    {
        // Checked before anything else and against every argument, so --help anywhere wins, even
        // beside invalid options.
        if (args.Any(a => a == "--help" || a == "-h" || a == "-?"))
        {
            Console.WriteLine(GenerateHelp<T>());
            return new PluginInputResult<T> { Kind = PluginInputKind.Help };
        }

        // A first argument with no leading dash selects base64 mode; the remaining arguments are
        // then ignored.
        if (args.Length >= 1 && !args[0].StartsWith("--", StringComparison.Ordinal) && !args[0].StartsWith('-'))
            return BindFromBase64<T>(args[0]);

        return BindFromArgs<T>(args);
    }

    private static PluginInputResult<T> BindFromArgs<[DynamicallyAccessedMembers(Bindable)] T>(string[] args) where T : new()
    {
        var bindable = GetBindable(typeof(T));
        // tokens holds every --option seen, so unknown options are silently dropped; only names
        // that match a bindable property are read.
        var tokens = ParseTokens(args, out var explicitTaskId);

        var opts = new T();
        var missing = new List<string>();

        foreach (var (prop, attr) in bindable)
        {
            var name = OptionName(prop, attr);
            bool found = tokens.TryGetValue(name, out var raw);
            // The primary name is tried first and the alias only when the primary is absent, so if
            // both are given the primary wins.
            if (!found && !string.IsNullOrEmpty(attr.Alias))
                found = tokens.TryGetValue(attr.Alias, out raw);

            if (!found)
            {
                if (attr.Required) missing.Add("--" + name);
                continue;
            }

            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            // A bare option with no value sets bool and bool? to true. Any other type fails at
            // once, before the missing-required check runs.
            if (raw is null)
            {
                if (type == typeof(bool)) prop.SetValue(opts, true);
                else throw new PluginInputException($"Option --{name} requires a value.");
            }
            else
            {
                prop.SetValue(opts, ConvertValue(raw, prop.PropertyType, name));
            }
        }

        if (missing.Count > 0)
            throw new PluginInputException("Missing required option(s): " + string.Join(", ", missing));

        // Only a null ID falls back to a fresh GUID, so --task-id= yields an empty TaskId.
        return new PluginInputResult<T> { Kind = PluginInputKind.CommandLine, Options = opts, TaskId = explicitTaskId ?? NewId() };
    }

    private static PluginInputResult<T> BindFromBase64<[DynamicallyAccessedMembers(Bindable)] T>(string base64)
    {
        string json;
        // Only base64 decoding is guarded here; bytes that are not valid UTF-8 are replaced rather
        // than rejected.
        try { json = Encoding.UTF8.GetString(Convert.FromBase64String(base64)); }
        catch (FormatException) { throw new PluginInputException("Argument is neither a --option nor valid base64 JSON."); }

        // The ID comes from a top-level string property named exactly "ID"; a missing or
        // non-string ID keeps the new GUID.
        string taskId = NewId();
        try
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.TryGetProperty("ID", out var idEl) && idEl.ValueKind == JsonValueKind.String)
                taskId = idEl.GetString() ?? taskId;
        }
        catch (JsonException) { throw new PluginInputException("Base64 argument did not contain valid JSON."); }

        var opts = DeserializeTask<T>(json);
        return new PluginInputResult<T> { Kind = PluginInputKind.Base64, Options = opts, TaskId = taskId };
    }

    [UnconditionalSuppressMessage("Trimming", "IL2026", Justification = "Replaced by source-gen JsonSerializerContext in phase 2.")]
    [UnconditionalSuppressMessage("AOT", "IL3050", Justification = "Replaced by source-gen JsonSerializerContext in phase 2.")]
    private static T DeserializeTask<[DynamicallyAccessedMembers(Bindable)] T>(string json)
    {
        // Property names match case-insensitively and enums accept their names as strings, unlike
        // the exact-case "ID" lookup above.
        var jsonOpts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        jsonOpts.Converters.Add(new JsonStringEnumConverter());
        T opts;
        try { opts = JsonSerializer.Deserialize<T>(json, jsonOpts); }
        catch (JsonException) { throw new PluginInputException("Base64 task JSON could not be bound to options."); }
        // A literal JSON null deserializes without error, so it is rejected explicitly.
        return opts is not null ? opts : throw new PluginInputException("Base64 task JSON deserialized to null.");
    }

    public static string GenerateHelp<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicProperties)] T>()
    {
        var sb = new StringBuilder();
        sb.AppendLine("Options (or pass a single base64-encoded task JSON instead):");
        foreach (var (prop, attr) in GetBindable(typeof(T)))
        {
            var name = OptionName(prop, attr);
            var left = "  --" + name + (string.IsNullOrEmpty(attr.Alias) ? "" : " | --" + attr.Alias);
            var right = "<" + TypeLabel(prop.PropertyType) + ">" + (attr.Required ? " (required)" : "");
            // The option column is padded to 34 characters so the types and help text line up,
            // e.g. "  --input | --in" followed by "<string> (required)".
            sb.AppendLine($"{left,-34} {right}  {attr.Help}");
        }
        sb.AppendLine("  --task-id | --id                 <string>  Task GUID (default: new GUID)");
        return sb.ToString();
    }

    /// <summary>
    /// Parses "--name value" / "--name=value" into a case-insensitive dictionary, extracting TaskId aside.
    /// A value-less token (followed by another --option or end of args) maps to null (bool flag).
    /// </summary>
    private static Dictionary<string, string> ParseTokens(string[] args, out string taskId)
    {
        taskId = null;
        var dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        for (int i = 0; i < args.Length; i++)
        {
            // Tokens without "--" are skipped, including single-dash options and stray positional
            // values.
            if (!args[i].StartsWith("--", StringComparison.Ordinal)) continue;

            var key = args[i].Substring(2);
            string value = null;

            int eq = key.IndexOf('=');
            // "--name=value" splits at the first "=", so "--filter=a=b" gives "a=b". Otherwise the
            // next argument is the value unless it starts with "--", so "--offset -5" reads "-5".
            // For example, ["--input","a.pdf","--verbose","--pages=1,2"] yields input=a.pdf,
            // verbose=null and pages=1,2. A repeated key keeps its last value.
            if (eq >= 0) { value = key.Substring(eq + 1); key = key.Substring(0, eq); }
            else if (i + 1 < args.Length && !args[i + 1].StartsWith("--", StringComparison.Ordinal)) { value = args[++i]; }

            // The ID keys are compared case-sensitively here, while all other keys go into a
            // case-insensitive dictionary.
            if (key == "task-id" || key == "id") taskId = value;
            else dict[key] = value;
        }

        return dict;
    }

    /// <summary>Converts a raw string to the property's type. Invalid -> PluginInputException.</summary>
    private static object ConvertValue(string raw, Type type, string optionName)
    {
        var underlying = Nullable.GetUnderlyingType(type) ?? type;
        try
        {
            if (underlying == typeof(string)) return raw;
            // An empty value, as from "--flag=", counts as true; any other text must parse as true
            // or false.
            if (underlying == typeof(bool)) return raw.Length == 0 || bool.Parse(raw);
            if (underlying == typeof(int)) return int.Parse(raw, System.Globalization.CultureInfo.InvariantCulture);
            if (underlying == typeof(long)) return long.Parse(raw, System.Globalization.CultureInfo.InvariantCulture);
            if (underlying == typeof(double)) return double.Parse(raw, System.Globalization.CultureInfo.InvariantCulture);
            // Enum names match case-insensitively, and Enum.Parse also accepts numeric strings.
            if (underlying.IsEnum) return Enum.Parse(underlying, raw, ignoreCase: true);
            // Lists are comma-separated with blanks dropped: "a, b,,c" becomes [a, b, c].
            if (underlying == typeof(string[])) return SplitCsv(raw);
            if (underlying == typeof(List<string>)) return new List<string>(SplitCsv(raw));
        }
        catch (Exception ex) when (ex is FormatException or OverflowException or ArgumentException)
        {
            // FormatException, OverflowException and ArgumentException (from an unknown enum name)
            // all map here. For example, --count=abc on an int property gives "Invalid value for
            // --count: 'abc' is not a valid int32."
            throw new PluginInputException($"Invalid value for --{optionName}: '{raw}' is not a valid {TypeLabel(type)}.");
        }
        // Reached only when no branch matched, such as a decimal or DateTime property marked
        // [CliOption].
        throw new PluginInputException($"Unsupported option type {underlying.Name} for --{optionName}.");
    }

    /// <summary>
    /// Only public instance properties that carry [CliOption] and have a setter take part in CLI
    /// binding and help; the base64 route ignores the attribute.
    /// </summary>
    private static (PropertyInfo Prop, CliOptionAttribute Attr)[] GetBindable([DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicProperties)] Type type) =>
        type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Select(p => (p, attr: p.GetCustomAttribute<CliOptionAttribute>()))
            .Where(x => x.attr is not null && x.p.CanWrite)
            .ToArray();

    private static string OptionName(PropertyInfo prop, CliOptionAttribute opt) =>
        string.IsNullOrEmpty(opt.Name) ? ToKebab(prop.Name) : opt.Name;

    private static string[] SplitCsv(string raw) =>
        raw.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    /// <summary>
    /// Inserts a hyphen before each uppercase letter after the first and lowercases everything:
    /// "RemoveJavaScript" becomes "remove-java-script", and "PDFPath" becomes "p-d-f-path".
    /// </summary>
    private static string ToKebab(string pascal)
    {
        var sb = new StringBuilder(pascal.Length + 4);
        for (int i = 0; i < pascal.Length; i++)
        {
            var c = pascal[i];
            if (char.IsUpper(c) && i > 0) sb.Append('-');
            sb.Append(char.ToLowerInvariant(c));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Produces the help placeholder: "csv" for string lists, enum names joined by "|", and
    /// otherwise the lowercased CLR name, such as "int32" or "boolean".
    /// </summary>
    private static string TypeLabel(Type type)
    {
        var underlying = Nullable.GetUnderlyingType(type) ?? type;
        if (underlying == typeof(string[]) || underlying == typeof(List<string>)) return "csv";
        if (underlying.IsEnum) return string.Join("|", Enum.GetNames(underlying));
        return underlying.Name.ToLowerInvariant();
    }

    private static string NewId() => Guid.NewGuid().ToString();
}

/// <summary>
/// Thrown by <see cref="PluginInput.Bind{T}"/> for user-input problems (missing required
/// option, wrong value type, malformed JSON) and base64-decode errors. The host catches
/// exactly this type to produce a clean "[plugin] message" exit-2 diagnostic;
/// programmer errors (e.g. unexpected reflection failures) propagate
/// with a normal stack trace and a generic 1 exit code.
/// </summary>
public sealed class PluginInputException(string message) : Exception(message);
