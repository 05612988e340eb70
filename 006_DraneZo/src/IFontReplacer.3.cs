/*
 * Replaces one font with another, and reports whether fonts are embedded and which content
 * operations apply.
 */
using System;
using DraneZo.Devices;
using DraneZo.Text;
internal interface IFontReplacer
{
    void ReplaceFont(global::DraneZo.Text.Font p0, global::DraneZo.Text.Font p1);
    global::System.Boolean IsEmbedded();
    IPdfContentOperations GetContentOperations();
}
