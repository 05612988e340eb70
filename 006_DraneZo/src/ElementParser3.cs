/*
 * Recognizes and parses lines that reach a '>' after a leading run of CharClassifier.amba
 * characters whose Escaper.cjaa measure is small enough. Matches only inspects the line through a
 * reader it disposes. ParseOpen consumes the marker, the '>' and one optional space or tab into a
 * new node. It places that node in a fresh container, which it hands to context.FindNode. On each
 * later line, ParseClose decides whether that container continues, seeking back whenever it
 * rejects.
 */
using System.Linq;


internal sealed class ElementParser3 : ParseRuleBase
{
    public override bool Matches(IDocumentContext2 context)
    {
        // The reader is disposed when the check ends, whichever branch returns.
        using (var reader = context.GetStyleSheet().ahkn(false))
        {
            var marker = TextScanner2.cadr(reader, CharClassifier.amba);
            int level = Escaper.cjaa(reader.ahki().gvjc(marker));
            ParseResult selection = context.GetSelection();
            // The measured level is added to the selection's gvfx; for example, a level of 2 plus
            // 2 gives 4, above 3, so the line is rejected.
            if (level + selection.gvfx() > 3)
            {
                return false;
            }
            if (reader.ahkl() != '>')
            {
                return false;
            }
            return true;
        }
    }

    public override ParseResult ParseOpen(IDocumentContext2 context)
    {
        var reader = context.GetStyleSheet().ahkn();
        var start = reader.ahki();

        var marker = TextScanner2.cadr(reader, CharClassifier.amba);
        ParseNode node = null;

        // The node starts at start with the text TextScanner2.cads reads; unless marker.fsax()
        // holds, the marker run is kept as a separate prefix item.
        node = context.__n05009fecca57b221dc6547e3().egbd(start, TextScanner2.cads(reader));

        if (!marker.fsax())
        {
            node.GetPrefix().Add(context.__n05009fecca57b221dc6547e3().egcu(start, marker));
        }

        var next = reader.ahkm();
        int offset = 0;
        // One following space or tab becomes a one-character suffix at the reader's position and
        // is skipped; a tab also sets offset 2, which the result carries through gvfv.
        if (next == ' ' || next == '\t')
        {
            if (next == '\t')
            {
                offset = 2;
            }
            node.GetSuffix().Add(context.__n05009fecca57b221dc6547e3().egcu(start, CharSpan2.fsaz(reader.ahkj(), 1)));
            reader.__n5e84519796d5462deec0f355();
        }
        var container = context.__n05009fecca57b221dc6547e3().egcb();
        container.aovc().Add(node);
        // Any further spaces are scanned and the reader is moved to the position spaces.fsas()
        // gives.
        var spaces = TextScanner2.cadq(reader, new char[] { ' ' });
        reader.__n892d2d02e0b002f0b9e8c022(spaces.fsas());

        // The container, not the node, is registered; ParseClose reads it back from scope.egaj()
        // and casts it to ContainerNode4.
        context.FindNode(container);
        return ParseResult.gvfo.gvfv(offset);
    }

    public override ParseResult ParseClose(ParseScope scope, IDocumentContext2 context)
    {
        var reader = context.GetStyleSheet().ahkn();
        var start = reader.ahki();
        // Saved so each rejecting path can seek back and leave the line for other rules.
        int position = reader.ahkj();
        var marker = TextScanner2.cadr(reader, CharClassifier.amba);
        // Here the selection's gvfx is not added; a level above 3 alone ends the container with
        // gvfn.
        if (Escaper.cjaa(reader.ahki().gvjc(marker)) > 3)
        {
            reader.__n892d2d02e0b002f0b9e8c022(position);
            return ParseResult.gvfn;
        }
        ContainerNode4 container = (ContainerNode4)scope.egaj();
        // Without '>' the container ends; if the first parent from ParentLookup.bjjp is a
        // BlockNode4, a node built from CharSpan2.fsbb() is appended first.
        if (reader.ahkm() != '>')
        {
            var children = container.aovc();
            if (ParentLookup.bjjp(context).FirstOrDefault() is BlockNode4)
            {
                children.Add(context.__n05009fecca57b221dc6547e3().egbd(start, CharSpan2.fsbb()));
            }
            reader.__n892d2d02e0b002f0b9e8c022(position);
            return ParseResult.gvfn;
        }

        var node = context.__n05009fecca57b221dc6547e3().egbd(start, TextScanner2.cads(reader));
        if (!marker.fsax())
        {
            node.GetPrefix().Add(context.__n05009fecca57b221dc6547e3().egcu(start, marker));
        }
        // Only a space, not a tab, is taken as suffix here, and no offset is returned.
        if (reader.ahkm() == ' ')
        {
            node.GetSuffix().Add(context.__n05009fecca57b221dc6547e3().egcu(start, CharSpan2.fsaz(reader.ahkj(), 1)));
            reader.__n5e84519796d5462deec0f355();
        }
        container.aovc().Add(node);

        return ParseResult.gvfo;
    }
}
