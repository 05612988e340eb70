/*
 * Turns stylesheet references into ResourceRequest values, resolved against a base URI fixed at
 * construction, and then loads and parses the referenced local files. CreateAttribute sorts a
 * reference into absolute, root-relative or bare and applies file and base checks.
 * CreateAttributeNode accepts only RelativeOrAbsolute requests, reads the file text and hands it
 * to ResourceLoader.gssh. Problems go to ErrorReporter, and most of them end the call with a
 * default or null result.
 */
using System;
using System.IO;

internal sealed class LocalResourceResolver : IAttributeFactory
{
    private readonly Uri baseUri;
    private readonly bool restrictToBase;

    public LocalResourceResolver(string location, bool restrictToBase)
    {
        if (StringChecks.gnvh(location))
        {
            ErrorReporter.bvph(StringTable2.GetString2(2121095086), StringTable2.GetString2(2121095160));
        }

        this.restrictToBase = restrictToBase;
        // A location that does not parse as an absolute URI is treated as a file path, expanded to
        // a full path and then wrapped as a file URI.
        if (!Uri.TryCreate(location, UriKind.Absolute, out baseUri))
        {
            if (!Path.IsPathRooted(location))
            {
                ErrorReporter.bvph(StringTable2.GetString2(2121095143), StringTable2.GetString2(2121095160));
            }

            location = Path.GetFullPath(location);
            baseUri = new Uri(location, UriKind.Absolute);
        }

        // When the base path does not end in '/', a table string is appended to its path.
        if (baseUri.AbsolutePath[baseUri.AbsolutePath.Length - 1] != '/')
        {
            UriBuilder uriBuilder = new UriBuilder(baseUri);
            uriBuilder.Path += StringTable2.GetString2(2122301610);
            baseUri = uriBuilder.Uri;
        }
    }
    public ResourceRequest CreateAttribute(string baseLocation, string reference)
    {
        if (string.IsNullOrEmpty(reference))
        {
            ErrorReporter.bvqd(StringTable2.GetString2(2121095105), reference, baseLocation);
            return default(ResourceRequest);
        }

        Uri uri = default(Uri);
        Uri resolved;
        // Absolute references are used as they stand. Root-relative ones are combined with
        // baseLocation when it is given, which must then parse as an absolute URI; otherwise they
        // are combined with the constructor's base.
        if (Uri.TryCreate(reference, UriKind.Absolute, out uri))
        {
            resolved = uri;
        }
        else if (IsRootRelative(reference))
        {
            resolved = new Uri((baseLocation != null) ? new Uri(baseLocation, UriKind.Absolute) : baseUri, reference);
        }
        else
        {
            // Indexing is safe because empty references returned earlier. A leading '#' is
            // reported; any other reference becomes a Bare request with no Uri, which
            // CreateAttributeNode refuses.
            if (reference[0] == '#')
            {
                ErrorReporter.bvps(StringTable2.GetString2(2121094688) + reference + StringTable2.GetString2(2122309350));
                return default(ResourceRequest);
            }

            return new ResourceRequest(reference, reference, (Uri)null, PathMode.Bare);
        }

        // Only file URIs get these escape and extension checks; other schemes go straight to the
        // base test.
        if (resolved.IsFile)
        {
            if (resolved.UserEscaped)
            {
                ErrorReporter.bvqd(StringTable2.GetString2(2121095105), reference, baseLocation);
                return default(ResourceRequest);
            }

            if (!Path.HasExtension(resolved.LocalPath))
            {
                ErrorReporter.bvqd(StringTable2.GetString2(2121094770), reference, baseLocation);
                return default(ResourceRequest);
            }
        }

        // With restrictToBase set, a result on another scheme or host, or outside the base path,
        // is rejected.
        if (restrictToBase && !baseUri.IsBaseOf(resolved))
        {
            ErrorReporter.bvqd(StringTable2.GetString2(2121094741), reference, baseLocation);
            return default(ResourceRequest);
        }

        return new ResourceRequest(reference, resolved.AbsoluteUri, resolved, PathMode.RelativeOrAbsolute);
    }
    public StyleSheetResult CreateAttributeNode(EvaluationContext2 context, ResourceRequest request)
    {
        if (request.fqgk() != PathMode.RelativeOrAbsolute)
        {
            ErrorReporter.bvps(StringTable2.GetString2(2121094836) + request.fqgh() + StringTable2.GetString2(2121814526));
            return null;
        }

        if (request.fqgj() == (Uri)null)
        {
            ErrorReporter.bvpt(string.Format(StringTable2.GetString2(2121091375), (object)request.fqgh(), (object)request.fqgk()), null);
        }

        // LocalPath is unescaped before the existence check, so "%20" becomes a space.
        string path = request.fqgj().LocalPath;
        if (!File.Exists(path))
        {
            ErrorReporter.bvph(StringTable2.GetString2(2121091429), request.fqgh());
            return null;
        }

        // The read happens outside the try, so a read failure after the existence check reaches
        // the caller rather than being reported here.
        string content = File.ReadAllText(path);
        try
        {
            return new ResourceLoader().gssh(content, request.fqgj().LocalPath);
        }
        catch (ParseException ex)
        {
            ErrorReporter.bvpg(context.fvnw(), string.Format(StringTable2.GetString2(2121107516), (object)request.fqgj().LocalPath, (object)ex.buby()));
            return null;
        }
        catch (Exception)
        {
            ErrorReporter.bvpv(context, (ScriptValue)(StringTable2.GetString2(2121091422) + request.fqgj()?.LocalPath), (ErrorContext)null);
            return null;
        }
    }
    private static bool IsRootRelative(string reference)
    {
        if (!reference.StartsWith(StringTable2.GetString2(2122308553)) && !reference.StartsWith(StringTable2.GetString2(2122301610)))
        {
            return false;
        }

        return true;
    }
}
