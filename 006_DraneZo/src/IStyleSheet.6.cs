/*
 * COM-visible base style sheet with type, disabled flag, owner node, title, media list, href and a
 * clone method.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Level3)]
interface IStyleSheet {
    string Type { get; }

    bool Disabled { get; set; }

    DocumentNode OwnerNode { get; }

    IStyleSheet CloneSheet();

    string GetHref();

    string Title { get; }

    ITokenList Media { get; }
}
