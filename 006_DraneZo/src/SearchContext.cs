/*
 * Defines Span, a node container that also keeps a start and end position and the owning
 * SearchContext. The parameterless __nabe18147517bd5cecab76f13 passes null to the overload taking
 * an OwnerRef.
 */
using System;
using System.Collections.Generic;
 
 
internal abstract partial class SearchContext
{
    internal sealed partial class Span : ContainerNode
    {
        public Span(int startIndex, int endIndex, SearchContext op)
        {
            start = startIndex;
            end = endIndex;
            owner = op;
        }
 
        public int Start()
        {
            return this.start;
        }
 
        public int End()
        {
            return this.end;
        }
 
        public override NodeList __nabe18147517bd5cecab76f13()
        {
            return this.__nabe18147517bd5cecab76f13(null);
        }
 
        public Span CloneWith(OwnerRef unitState)
        {
            // CloneWith returns null when this call gives null. Otherwise the copy has the same
            // bounds, owner and ajil and holds the returned nodes.
            NodeList nodes = this.__nabe18147517bd5cecab76f13(unitState);
            if (nodes != null)
            {
                Span span = new Span(this.start, this.end, this.owner);
                span.AddRange(nodes);
                span.ajil = this.ajil;
                return span;
            }
            return null;
        }
    }
}
