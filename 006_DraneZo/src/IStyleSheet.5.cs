/*
 * COM-visible style sheet contract: Type, Title and Media are read-only, Disabled is read-write,
 * and the parent sheet and href come from methods.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[jcd(oad.Level3)]
internal interface IStyleSheet
{
    string Type { get; }
    bool Disabled { get; set; }
    ChildNode OwnerNode { get; }
    IStyleSheet GetParentStyleSheet();
    string GetHref();
    string Title { get; }
    IStringList Media { get; }

}
