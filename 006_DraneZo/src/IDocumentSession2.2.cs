/*
 * Combines itp, INodeTree2, IShapeNode and IDisposable with column settings. The column count,
 * gap, width, fill flag, start index and end index each have a getter and a setter. Gap and width
 * are fkq values, and since instances are disposable, owners should dispose them after use.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IDocumentSession2 : itp, INodeTree2, IShapeNode, System.IDisposable
{
    int GetColumnCount();

    void SetColumnCount(int value);

    fkq GetColumnGap();

    void SetColumnGap(fkq value);

    bool IsColumnFill();

    void SetColumnFill(bool value);

    int GetStartIndex();

    void SetStartIndex(int value);

    int GetEndIndex();

    void SetEndIndex(int value);

    fkq GetColumnWidth();

    void SetColumnWidth(fkq value);
}
