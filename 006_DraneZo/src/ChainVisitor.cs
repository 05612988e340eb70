/*
 * Registers parsers on the given builder in fluent order: TemplateParser3, then TagParser through
 * Add15, then DashDelimitedParser.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Element)]
internal sealed class ChainVisitor : ComponentBase2
{
    public override void __n723ae55edd3abffd87e1ee6b(IFluentBuilder builder)
    {
        builder.With<TemplateParser3>().Add15<TagParser>().With<DashDelimitedParser>();
    }
}
