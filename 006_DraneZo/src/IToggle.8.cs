/*
 * Extends PdfObject with one boolean state, read by GetState and written by SetState.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IToggle : PdfObject
{
    bool GetState();

    void SetState(bool state);
}
