/*
 * Holds a target element kind, descriptive metadata and a list of CSS declarations.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ItemDescriptor
{
    internal ElementKind Target;

    internal string Title;

    internal int Version;

    internal string Author;

    internal List<CssDeclaration> Items;

    internal string Note;

    internal string Path;

    internal string Tag;
}
