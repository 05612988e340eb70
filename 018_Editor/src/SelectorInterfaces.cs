/*
 * Contracts for selector parts with prefixes, suffixes and case flags, and for selectors giving a
 * packed specifier or an attribute name.
 */
using System;

internal interface ISelectorPart : IEquatable<ISelectorPart>
{
    string GetPrefix();

    string GetSuffix();
}

internal interface ICaseSensitiveSelector : ISelectorPart
{
    bool IsCaseSensitive();

    bool IsCaseExplicit();
}

internal interface ISelector : IEquatable<ISelector>
{
    string ToString();

    PackedBytes GetSpecifier();
}

internal interface IAttributeSelector : ISelector
{
    string GetAttributeName();
}
