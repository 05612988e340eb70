/*
 * Extends uj with a getter and setter for an ljh writer, so callers can replace the writer on an
 * existing instance.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IWriterProvider : uj
{
    ljh GetWriter();

    void SetWriter(ljh writer);
}
