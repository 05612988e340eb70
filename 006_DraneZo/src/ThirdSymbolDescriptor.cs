/*
 * Describes one fixed symbol. Its display name, code 313 and visible state are constants, and its
 * value is the emyp default from Registry6.Defaults.
 */
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Xml.Schema;

internal sealed class ThirdSymbolDescriptor : ValueMatcher
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return "PostDefBLook::ehpkowdr";
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetCode()
    {
        return (ValueKind3)313;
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

    public override Registry2<CssValue> GetValueTable()
    {
        return ThirdSymbolDescriptor.registry;
    }

    /// <summary>
    /// Runs once per type, before first use, and builds the shared value table with a single Init
    /// entry bound to the same emyp default that GetValue returns.
    /// </summary>
    static ThirdSymbolDescriptor()
    {
        ThirdSymbolDescriptor.registry = new Registry2<CssValue>();
        ThirdSymbolDescriptor.registry.guzc("Init", Registry6.Defaults.emyp);
    }

    private static Registry2<CssValue> registry;
}
