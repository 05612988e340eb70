/*
 * Rebuilds a URI string from a parsed node. It writes the scheme and ':', an optional authority of
 * user info, host and port, then the path, an optional query and an optional fragment. The text is
 * built in a StringBuilder borrowed from StringBuilderPool and returned to it after ToString.
 */
using System;
using System.Text;

internal sealed class UriStringBuilder
{
    public string FormatUri(ParseNode2 baseUri)
    {
        return this.FormatUriPart(baseUri, false);
    }

    /// <summary>
    /// With noFragment true the '#fragment' part is left out. FormatUri passes false.
    /// </summary>
    public string FormatUriPart(ParseNode2 baseUri, bool noFragment)
    {
        StringBuilder builder = StringBuilderPool.funb();
        builder.Append((string)baseUri.ejjq);
        builder.Append(':');

        // authority = [userInfo@]host[:port]
        if (baseUri.ejjl != null)
        {
            builder.Append('/', 2);
            // User info is written only when ejjw() is true. The ':' part follows only when ejjz()
            // is non-empty, and '@' always ends it.
            if (baseUri.ejjw())
            {
                builder.Append(baseUri.ejjx());
                if (!string.IsNullOrEmpty(baseUri.ejjz()))
                {
                    builder.Append(':');
                    builder.Append(baseUri.ejjz());
                }
                builder.Append('@');
            }
            builder.Append(new TextFormatter().FormatValue(baseUri.ejjl));
            if (baseUri.ejjn.HasValue)
            {
                builder.Append(':');
                builder.Append(baseUri.ejjn);
            }
        }
        else if (baseUri.ejjq.Equals(AttributeNames.nme.diqd))
        {
            builder.Append('/', 2);
        }

        // When ejjo is set, the first path element is written as is, with no slash. Otherwise each
        // segment is prefixed, so "a" and "b" give "/a/b", and an empty list adds nothing.
        if (baseUri.ejjo)
        {
            builder.Append(baseUri.ejjp[0]);
        }
        else
        {
            foreach (StringBuilder i in baseUri.ejjp)
            {
                builder.Append('/');
                builder.Append(i);
            }
        }

        // query
        if (baseUri.ejjj != null)
        {
            builder.Append('?');
            builder.Append(baseUri.ejjj);
        }
        if (!noFragment && baseUri.ejjk != null)
        {
            builder.Append('#');
            builder.Append(baseUri.ejjk);
        }

        // The string is taken before the builder goes back to the pool, which may reuse it.
        string builderString = builder.ToString();
        StringBuilderPool.func(builder);
        return builderString;
    }
}
