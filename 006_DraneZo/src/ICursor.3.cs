/*
 * Describes a movable position over something that has a name. Reset, Seek, SetPosition and
 * Advance move the position, Seek returns an int, and the length and limit each have their own
 * getter and setter.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface ICursor
{
    void Reset();

    int Seek(int offset);

    int GetPosition();

    int GetLength();

    void SetPosition(int position);

    void Advance();

    void SetLength(int length);

    void SetLimit(int limit);

    int GetLimit();

    string GetName();
}
