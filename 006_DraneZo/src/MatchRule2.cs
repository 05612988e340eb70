/*
 * Its constructor sets the rule's two identifiers, its title and a single tag. GetChildren scans
 * the document for every element with that tag name and skips any element that has at least one
 * match for a selector. Each remaining element is wrapped as an EncodingSource carrying this rule
 * and its description.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
internal sealed class MatchRule2 : ProviderBase3 , IRule {
    public MatchRule2 () : base ( StringDecoder2.GetString( 1580490092 ), StringDecoder2.GetString( 1580490086 ) ) {
        SetTitle ( StringDecoder2.GetString( 1580490096 ) );
        SetTags ( new System.String [ ]
        {
        StringDecoder2.GetString( 1580490032 )
        } );
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren ( Document8 document ) {
        System.Collections.Generic.List<EncodingSource> sources = new System.Collections.Generic.List<EncodingSource> ();
        foreach ( Element6 element in document.GetElementsByTagName ( StringDecoder2.GetString( 1580490032 ) ) ) {
            // Any() stops at the first match, so an element is excluded as soon as one descendant
            // matches.
            if ( element.QuerySelectorAll ( StringDecoder2.GetString( 1580490181 ) ).Any () ) {
                continue;
            }
            sources.Add ( new EncodingSource ( this, GetDescription (), new ContentWrapper2 ( ( DomElement )element ) ) );
        }
        return sources;
    }
}
#pragma warning restore
