/*
 * Offers two getter and setter pairs: one for a string value and one for a short value.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IStringProperty
{
    string GetValue();

    void SetValue(string value);

    short GetShortValue();

    void SetShortValue(short value);
}
