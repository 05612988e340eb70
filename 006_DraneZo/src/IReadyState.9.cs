/*
 * Style sheet with an Initialize that takes a string, and a settable IsReady flag.
 */
using System;
interface IReadyState : ICssStyleSheet, IStyleSheet
{
    void Initialize(string p0);
    global::System.Boolean IsReady { get; set; }
}
