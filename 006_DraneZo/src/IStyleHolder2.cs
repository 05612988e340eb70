/*
 * Style sheet rule that applies text and carries a ready flag.
 */
using System.Runtime.CompilerServices;

internal interface IStyleHolder2 : ICssStyleSheet, IStyleSheetRule
{
    void Apply(string text);
    bool IsReady { get; set; }
}
