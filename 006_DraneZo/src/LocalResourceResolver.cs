/*
 * Resolves resource names against a base URI and reads the matching local files as text. The
 * constructor turns the base path into an absolute URI ending in '/'. CreateResult maps a name to
 * a ResourceKey2 and rejects escaped, extensionless or out-of-base file targets. LoadContent reads
 * only keys of the RelativeOrAbsolute kind.
 */
using System.IO;

internal sealed class LocalResourceResolver : GuardedOperation2
{
    private readonly bool restrictToBase;
    private readonly System.Uri baseUri;
    public LocalResourceResolver(string basePath, bool restrictToBase = true)
    {
        if (string.IsNullOrWhiteSpace(basePath)) { ThrowHelper2.ThrowArgumentNamed(StringDecoder2.GetString(1579503614), StringDecoder2.GetString(1579503504));
        }

        this.restrictToBase = restrictToBase;
        System.Uri uri;
        // A path that is not a URI must be rooted; GetFullPath then collapses segments such as
        // ".." before it becomes a file URI.
        if (!System.Uri.TryCreate(basePath, System.UriKind.Absolute, out uri)) {
            if (!Path.IsPathRooted(basePath)) { ThrowHelper2.ThrowArgumentNamed(StringDecoder2.GetString(1579503521), StringDecoder2.GetString(1579503504));
            }

            basePath = Path.GetFullPath(basePath);
            baseUri = new System.Uri(basePath, System.UriKind.Absolute);
        } else { baseUri = uri;
        }

        // Without a trailing '/', Uri resolution would replace the last base segment instead of
        // going beneath it, and IsBaseOf would judge against the parent folder.
        if (baseUri.AbsolutePath[baseUri.AbsolutePath.Length - 1] != '/') {
            System.UriBuilder uriBuilder = new System.UriBuilder(baseUri);
            uriBuilder.Path += StringDecoder2.GetString(1580711127);
            baseUri = uriBuilder.Uri;
        }
    }


    public override ResourceKey2 CreateResult(string referrer, NamedSet set)
    {
        string text = set.GetName();
        if (string.IsNullOrEmpty(text)) { ThrowHelper2.ThrowXxk(StringDecoder2.GetString(1579503179), text, referrer, null);
            return null;
        }

        System.Uri uri;
        System.Uri uri2;
        // Absolute URIs are kept as given, and names starting with '.' or '/' are resolved against
        // the referrer. Every other name is treated as bare.
        if (System.Uri.TryCreate(text, System.UriKind.Absolute, out uri)) { uri2 = uri;
        } else if (LocalResourceResolver.IsRelativePath(text)) { uri2 = new System.Uri(ResolveBase(referrer), text);
        } else {
            // A bare name starting with '#' is refused. Other bare names return a Bare key with no
            // URI, which LoadContent later rejects.
            if (text[0] == '#') { ThrowHelper2.ThrowNotSupported(string.Format(StringDecoder2.GetString(1579503208), text));
                return null;
            }

            return new ResourceKey2(set, text, null, UriKind2.Bare);
        }

        // Only file URIs get the escape and extension checks; for example, /data/a.txt passes
        // while /data/a is reported.
        if (uri2.IsFile) {
            if (uri2.UserEscaped) { ThrowHelper2.ThrowXxk(StringDecoder2.GetString(1579503179), text, referrer, null);
                return null;
            }

            if (!Path.HasExtension(uri2.LocalPath)) { ThrowHelper2.ThrowXxk(StringDecoder2.GetString(1579503126), text, referrer, null);
                return null;
            }
        }

        // With restrictToBase on, which is the default, a target that climbs out of the base, such
        // as ../../x.txt, is reported.
        if (restrictToBase && !baseUri.IsBaseOf(uri2)) { ThrowHelper2.ThrowXxk(StringDecoder2.GetString(1579503155), text, referrer, null);
            return null;
        }

        return new ResourceKey2(set, uri2.AbsoluteUri, uri2, UriKind2.RelativeOrAbsolute);
    }


    private System.Uri ResolveBase(string referrer)
    {
        // Tries the referrer as an absolute URI, then relative to the base; a null or unusable
        // referrer falls back to the base itself.
        if (referrer != null) {
            System.Uri uri;
            if (System.Uri.TryCreate(referrer, System.UriKind.Absolute, out uri)) { return uri;
            }

            if (System.Uri.TryCreate(this.baseUri, referrer, out uri)) { return uri;
            }
        }

        return this.baseUri;
    }


    protected override string LoadContent(Context6 context, ResourceKey2 key)
    {
        NamedSet owner = key.GetOwner();
        string text = owner.GetName();
        // Only the resolved branch of CreateResult yields this kind, so Bare keys stop here.
        if (key.GetKind() != UriKind2.RelativeOrAbsolute) { ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579503312) + text + StringDecoder2.GetString(1580205516));
        }

        if (key.GetUri() == null) { ThrowHelper2.ThrowInvalidOperation(string.Format(StringDecoder2.GetString(1579501943), text, key.GetKind()), null);
        }

        string text2 = key.GetUri().LocalPath;
        if (!File.Exists(text2)) { ThrowHelper2.ThrowXxk(StringDecoder2.GetString(1579501885), text, null, text2);
        }

        return File.ReadAllText(text2);
    }


    private static bool IsRelativePath(string text)
    {
        if (StringExtensions.StartsWithChar(text, '.')) { return true;
        }

        return StringExtensions.StartsWithChar(text, '/');
    }
}
