/*
 * Wraps another attribute resolver and passes on only the candidates whose own
 * __n9584eb44c531e391fdcefe26 test returns true.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.Versioning;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using System.Xml.Serialization;
using Microsoft.ML.Tokenizers;
using Microsoft.Win32.SafeHandles;

#region FilteredTypeProvider

internal sealed class FilteredTypeProvider : TypeResolver3
{
    private readonly IAttributeResolver resolver;

    public FilteredTypeProvider(IAttributeResolver resolver)
    {
        // A null resolver is rejected at construction, so later calls can use the field without a
        // null check.
        if (resolver != null)
        {
            this.resolver = resolver;
            return;
        }
        throw new ArgumentNullException(StringDecoder2.GetString(1579418223));
    }

    public override IEnumerable<Candidate> __nc3e7ea2a0bb12998a8adafde(Type type, object target)
    {
        IEnumerable<Candidate> candidates = resolver.__nc3e7ea2a0bb12998a8adafde(type, target);
        // The filtering is deferred: the predicate runs only when the result is enumerated, and it
        // runs again on each enumeration.
        return candidates.Where(candidate => candidate.__n9584eb44c531e391fdcefe26());
    }
}
#endregion
