/*
 * Takes ConverterOptions, and converts an element together with a style into a
 * CssStyleDeclaration.
 */
using System;

internal interface IStyleConverter
{
    void Configure(ConverterOptions options);
    CssStyleDeclaration Convert(DomElement element, CssStyleDeclaration style);
}
