/*
 * Describes one fixed symbol. Its display name, code 86 and visible state are constants, and its
 * value is the emyp default from Registry6.Defaults.
 */
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Xml.Schema;

internal sealed class FirstSymbolDescriptor : CodecBase
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return "PostSubrowEnd::primqdpr";
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetCode()
    {
        return (ValueKind3)86;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetValue()
    {
        return Registry6.Defaults.emyp;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return FirstSymbolDescriptor.registry;
    }

    /// <summary>
    /// Runs once per type, before first use, and builds the shared registry with a single Init
    /// entry bound to the same emyp default that GetValue returns.
    /// </summary>
    static FirstSymbolDescriptor()
    {
        FirstSymbolDescriptor.registry = new Registry2<CssValue>();
        FirstSymbolDescriptor.registry.guzc("Init", Registry6.Defaults.emyp);
    }

    private static Registry2<CssValue> registry;
}
