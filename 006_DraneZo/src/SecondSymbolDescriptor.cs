/*
 * Describes one fixed symbol. Its display name, code 94 and visible state are constants, and its
 * value is the emys default from Registry6.Defaults.
 */
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Xml.Schema;

internal sealed class SecondSymbolDescriptor : BaseDescriptor
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return "PostSubrowEnd::primqdts";
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetCode()
    {
        return (ValueKind3)94;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetValue()
    {
        return Registry6.Defaults.emys;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return SecondSymbolDescriptor.registry;
    }

    /// <summary>
    /// Runs once per type, before first use, and builds the shared registry with a single Init
    /// entry bound to the same emys default that GetValue returns.
    /// </summary>
    static SecondSymbolDescriptor()
    {
        SecondSymbolDescriptor.registry = new Registry2<CssValue>();
        SecondSymbolDescriptor.registry.guzc("Init", Registry6.Defaults.emys);
    }

    private static Registry2<CssValue> registry;
}
