/*
 * Holds DraneZo.LowCode data sources. Outputs is get-only, so the List reference can't be
 * replaced, though callers can still change its contents; AddOutput adds one source.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IDataSourceCollection
{
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Outputs {
        get;
    }

    void AddOutput(DraneZo.LowCode.IDataSource dataSource);
}
