/*
 * Declares a COM-visible, read-only interface, extending bwe, that exposes an href string, media
 * and a style sheet.
 */
using System; using System.Runtime.InteropServices;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable), qpj("CSSImportRule"), cvq] internal interface ICssImportRule : bwe { [qpj("href")] string Href { get; } [qpj("media")] sn Media { get; } [qpj("styleSheet"), dlx] bwz StyleSheet { get; } }
