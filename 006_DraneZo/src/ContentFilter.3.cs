/*
 * Abstract base whose subclasses take wtk settings through Configure and turn an input stream into
 * another stream through Apply.
 */
using System.IO;

internal abstract class ContentFilter
{
    [Localizable(true)]
    internal abstract Stream Apply(Stream input);

    [Localizable(true)]
    internal abstract void Configure(wtk settings);
}
