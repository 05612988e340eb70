/*
 * Fluent style builder in which rules open with a selector and close with EndRule. Declarations
 * and styles take name/OperatorValue dictionaries, while classes take just a name, and each call
 * returns the builder.
 */
using System.Collections.Generic;

internal interface IStyleBuilder : INodeFactory
{
    IStyleBuilder BeginRule(string selector);
    IStyleBuilder AddDeclaration(string name, Dictionary<string, OperatorValue> values);
    IStyleBuilder EndRule();
    IStyleBuilder AddClass(string name);
    IStyleBuilder AddStyle(string name, Dictionary<string, OperatorValue> values);
}
