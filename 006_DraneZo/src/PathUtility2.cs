/*
 * Provides static path-string helpers. CombinePaths drops null and empty parts and joins the rest,
 * adding a separator between parts through EnsureSeparator. It then passes the result to
 * NormalizePath, which unifies separators, resolves marker segments and collapses slash runs.
 * IsRooted checks for a leading separator, a specific second character or a specific prefix.
 */
#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
internal sealed class PathUtility2 : DynamicMemberBase {
    public PathUtility2 () {
        Initialize ( this );
    }

    protected static void Initialize ( PathUtility2 instance ) {
    }

    public static System.String CombinePaths ( DynamicArray<System.String> parts ) {
        System.String result;
        DynamicArray<System.String> nonEmpty = new DynamicArray<System.String> ( new System.String[ ] { } );
        System.Int32 index = 0;
        System.Int32 count = parts.Count;
        while ( index < count ) {
            System.String part = parts.items [ index++ ];
            if ( part != null && part != System.String.Empty ) {
                nonEmpty.Add ( part );
            }
        }
        // If every part is null or empty, the result is an empty string and NormalizePath is not
        // called.
        if ( nonEmpty.Count == 0 ) {
            return System.String.Empty;
        }
        result = nonEmpty [ 0 ];
        System.Int32 position = 1;
        System.Int32 total = nonEmpty.Count;
        while ( position < total ) {
            System.Int32 current = position++;
            // EnsureSeparator adds a separator only when the text does not already end with one.
            // For example, ["a", "", "b"] becomes "a", then "a" plus a separator plus "b".
            result = EnsureSeparator ( result );
            result = StringOps.Concat ( result, nonEmpty [ current ] );
        }
        return NormalizePath ( result );
    }

    public static System.String NormalizePath ( System.String path ) {
        DynamicArray<System.String> segments;
        TextAccumulator output;
        System.String separator = StringDecoder2.GetString( 1580711127 );
        // This splits on one separator string and rejoins with the other, so later steps see only
        // the main separator. A path that is nothing but that separator is returned unchanged.
        path = StringFunctions.SplitText ( path, StringDecoder2.GetString( 1580711810 ) ).Format ( separator );
        if ( path == separator ) {
            return separator;
        }
        segments = new DynamicArray<System.String> ( new System.String[ ] { } );
        System.Int32 index = 0;
        DynamicArray<System.String> parts = StringFunctions.SplitText ( path, separator );
        while ( index < parts.Count ) {
            System.String segment = parts [ index ];
            index++;
            // A segment equal to this marker removes the last kept segment, unless nothing is kept
            // yet or the last kept segment is itself the marker. In those cases it falls through
            // and is kept.
            if ( segment == StringDecoder2.GetString( 1580709539 ) ) {
                if ( segments.Count > 0 && segments [ segments.Count - 1 ] != StringDecoder2.GetString( 1580709539 ) ) {
                    StringOps.Discard ( segments.Pop ().ValueOrNull () );
                    continue;
                }
            }
            if ( segment == System.String.Empty ) {
                // An empty segment is dropped when it would come first, unless the path starts
                // with '/'. This keeps the root of an absolute path. Empty segments after the
                // first are kept here and collapsed in the scan below.
                if ( segments.Count <= 0 ) {
                    if ( !StringOps.AreEqual ( StringFunctions.CharAtOptional ( path, 0 ).ValueOrNull (), 47 ) ) {
                        continue;
                    }
                }
                segments.Add ( segment );
            }
            else if ( segment != StringDecoder2.GetString( 1580704052 ) ) {
                segments.Add ( segment );
            }
        }
        System.String joined = segments.Format ( separator );
        output = new TextAccumulator ();
        System.Boolean afterColon = false;
        System.Boolean pendingSlash = false;
        System.Int32 position = 0;
        while ( position < joined.Length ) {
            System.Int32 charIndex = position++;
            System.Int32 codePoint;
            if ( ( System.UInt32 )charIndex >= joined.Length ) {
                codePoint = -1;
            }
            else {
                codePoint = joined [ charIndex ];
            }
            // A high surrogate (0xD800–0xDBFF) is combined with the following low surrogate into
            // one code point using standard UTF-16 decoding. Because the result is 65536 or more,
            // position skips the low surrogate.
            if ( codePoint >= 55296 && codePoint <= 56319 ) {
                System.Int32 next = charIndex + 1;
                System.Int32 high = codePoint - 55232 << 10;
                System.Int32 low;
                if ( ( System.UInt32 )next >= joined.Length ) {
                    low = -1;
                }
                else {
                    low = joined [ next ];
                }
                codePoint = high | low & 1023;
            }
            if ( codePoint >= 65536 ) {
                position++;
            }
            switch ( codePoint ) {
                // Slashes are held as pending and written only before the next ordinary character,
                // so runs of '/' become one and a trailing '/' is dropped. For example, "a//b/"
                // becomes "a/b".
                case 47:
                    if ( !afterColon ) {
                        pendingSlash = true;
                    }
                    else {
                        afterColon = false;
                        if ( pendingSlash ) {
                            output.Builder.Append ( '/' );
                            pendingSlash = false;
                        }
                        output.AppendCodePoint ( codePoint );
                    }
                    break;
                case 58:
                    output.Builder.Append ( ':' );
                    afterColon = true;
                    break;
                default:
                    afterColon = false;
                    if ( pendingSlash ) {
                        output.Builder.Append ( '/' );
                        pendingSlash = false;
                    }
                    output.AppendCodePoint ( codePoint );
                    break;
            }
        }
        return output.Builder.ToString ();
    }

    public static System.String EnsureSeparator ( System.String path ) {
        // An empty path becomes just the main separator.
        if ( path.Length == 0 ) {
            return StringDecoder2.GetString( 1580711127 );
        }
        System.Int32 slashIndex = StringFunctions.LastIndexOfTextFrom ( path, StringDecoder2.GetString( 1580711127 ), default ( OptionalValue<System.Int32> ) );
        System.Int32 backslashIndex = StringFunctions.LastIndexOfTextFrom ( path, StringDecoder2.GetString( 1580711810 ), default ( OptionalValue<System.Int32> ) );
        // The separator kind that occurs last in the path decides which kind is appended. If the
        // path already ends with that kind, it is returned unchanged. When both last indices are
        // equal, the main separator is used.
        if ( slashIndex < backslashIndex ) {
            if ( backslashIndex != path.Length - 1 ) {
                return StringOps.Concat ( path, StringDecoder2.GetString( 1580711810 ) );
            }
            return path;
        }
        if ( slashIndex != path.Length - 1 ) {
            return StringOps.Concat ( path, StringDecoder2.GetString( 1580711127 ) );
        }
        return path;
    }

    public static System.Boolean IsRooted ( System.String path ) {
        if ( path.StartsWith ( StringDecoder2.GetString( 1580711127 ) ) ) {
            return true;
        }
        if ( StringFunctions.CharAt ( path, 1 ) == StringDecoder2.GetString( 1580706436 ) ) {
            return true;
        }
        if ( path.StartsWith ( StringDecoder2.GetString( 1580669046 ) ) ) {
            return true;
        }
        return false;
    }
}
#pragma warning restore
