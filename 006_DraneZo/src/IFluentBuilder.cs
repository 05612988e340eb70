/*
 * A COM-visible builder whose methods each take a type argument that has a public parameterless
 * constructor and return the builder, so calls can be chained.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.IUnknown)]
internal interface IFluentBuilder
{
    IFluentBuilder Include<T>()
        where T : RuleCheckerBase, new();

    IFluentBuilder Exclude<T>()
        where T : ConverterBase2, new();

    IFluentBuilder Require<T>()
        where T : LabelNode, new();
}
