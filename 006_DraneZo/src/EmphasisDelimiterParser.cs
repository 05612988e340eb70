/*
 * Recognises runs of '*', '_' or '~' as emphasis delimiters and later pairs an opener with a
 * closer into one node. ScanNewLine reads a run of one repeated character and uses the characters
 * on either side to decide whether it can open, close or both. It records the run as a
 * DiagnosticContext, or rewinds the cursor if the run can do neither. ParseBlock takes up to two
 * characters from each end of an opener/closer pair and builds a node from those ranges. It moves
 * the child nodes between the pair into that node, drops the history entries between them, and
 * then shortens or removes each delimiter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class EmphasisDelimiterParser : RenderNode, IParserHook, IRenderRequest
{
    public StatusKey ParseBlock(ILinkedStyleSet a)
    {
        MergeContext c = new MergeContext();
        c.Opener = a.GetHead();
        c.Closer = a.__nda10daad9e81fdc04d2380aa();

        // A delimiter with no characters left cannot contribute to a pair.
        if (c.Opener.GetLength() == 0 || c.Closer.GetLength() == 0)
        {
            return StatusKey.Empty;
        }

        // The opener must start with character code 42, 95 or 126, the same '*', '_' and '~' that
        // IsNewLine accepts.
        if (!CharClass.hakd(c.Opener.GetResolvedOwner()[0], 42, 95, 126))
        {
            return StatusKey.Empty;
        }

        LinkedListNode<DiagnosticContext> a1 = a.GetHistory().Find(a.GetHead());
        LinkedListNode<DiagnosticContext> b2 = a.GetHistory().Find(a.__nda10daad9e81fdc04d2380aa());

        // At most two characters are consumed from each side. For example, an opener of length 3
        // and a closer of length 1 give d = 1.
        int d = Math.Min(Math.Min(c.Opener.GetLength(), c.Closer.GetLength()), 2);
        // These are the child positions of the hosts whose owner is the opener and the closer. The
        // merge below relies on the opener's index being lower than the closer's.
        int e = a.GetChildren().FindIndex(c.MatchesStartDelimiter);
        PageCacheHost openerHost = (PageCacheHost)a.GetChildren()[e];
        int g = a.GetChildren().FindIndex(c.MatchesEndDelimiter);
        PageCacheHost closerHost = (PageCacheHost)a.GetChildren()[g];

        IndexRange j = c.Opener.GetLocation();
        IndexRange k = c.Closer.GetLocation();
        // This range is the last d characters of the opener, and the next one is the first d
        // characters of the closer.
        IndexRange n = new IndexRange(j.GetEnd() - d, d);
        IndexRange o = new IndexRange(k.GetStart(), d);
        WildcardPattern p = a.__n39d70d282e2ae6bfd5bfe4bc().CreateGdi(
            a.__n39d70d282e2ae6bfd5bfe4bc().CreateQjdFromToken(a.__n7b51638aa412af78f1d99484(), n),
            a.__n39d70d282e2ae6bfd5bfe4bc().CreateQjdAlt(a.__n7b51638aa412af78f1d99484(), o));
        // Only the children strictly between the two hosts are normalised and appended to the new
        // node.
        for (int i = e + 1; i < g; i++)
        {
            p.AppendChild(TextExtensions.Normalize(a.GetChildren()[i]));
        }

        // 将中间的节点替换为新创建的节点
        a.GetChildren().RemoveRange(e + 1, g - e - 1);
        // The new node goes directly after the opener's host, so it ends up between the two
        // delimiters.
        a.GetChildren().Insert(e + 1, p);

        // 将 emphNodePair.Item1 和 emphNodePair.Item2 之间的实体去掉
        LinkedListNode<DiagnosticContext> q;
        // Removes every history entry after the opener up to, but not including, the closer. The
        // loop relies on the closer following the opener in the same list.
        while ((q = a1.Next) != b2)
        {
            a.GetHistory().Remove(q);
        }

        // 修改 emphNodePair.Item1
        if (c.Opener.GetLocation().GetLength() != d)
        {
            // The opener keeps its leading characters. For example, start 4 with length 3 and d =
            // 2 becomes the range 4 to 5.
            c.Opener.SetLocation(IndexRange.FromStartEnd(c.Opener.GetLocation().GetStart(), c.Opener.GetLocation().GetStart() + c.Opener.GetLocation().GetLength() - d));
        }
        else
        {
            // When all of the opener is consumed, it leaves both the history and the child list.
            a.GetHistory().Remove(c.Opener);
            a.GetChildren().Remove(openerHost);
        }

        // 修改 emphNodePair.Item2
        if (c.Closer.GetLocation().GetLength() != d)
        {
            // The closer loses its first d characters and keeps its end.
            c.Closer.SetLocation(IndexRange.FromStartEnd(c.Closer.GetLocation().GetStart() + d, c.Closer.GetLocation().GetEnd()));
        }
        else
        {
            // 获取下一个节点
            LinkedListNode<DiagnosticContext> r = b2.Next;

            a.GetHistory().Remove(c.Closer);
            a.GetChildren().Remove(closerHost);

            // 继续对下一个节点进行处理（如果存在下一个节点）
            if (r != null)
            {
                // The entry after the removed closer becomes the set's tail.
                a.SetTail(r.Value);
            }

            return StatusKey.fpur;
        }

        return StatusKey.fpur;
    }

    public override bool IsNewLine(ParseContext2 a)
    {
        char c = a.__n74b1fb1dc4916e6590343cda().PeekChar();
        // Only the three delimiter characters can start a run here.
        return c == '*' || c == '_' || c == '~';
    }

    public override StatusKey ScanNewLine(ParseContext2 a)
    {
        TextCursor m = a.__n74b1fb1dc4916e6590343cda();

        int startpos = m.GetPosition();
        bool canOpen = false;
        bool canClose = false;
        char befor = m.PeekChar(-1);

        // A zero character before the run counts as punctuation.
        bool isBeforePunctuation = CharClass.halh(befor) || befor == 0;

        bool isBeforwhitespace = CharClass.halj(befor);

        char after = m.PeekChar();
        // This consumes the whole run of the same character, so the next PeekChar sees the
        // character that follows the run.
        IndexRange ftsh = ReaderExtensions.ReadWhileAny(m, new char[] { after });

        char next = m.PeekChar();
        bool isnextPunctuation = CharClass.halh(next) || next == 0;

        bool isnextwhitespace = CharClass.halj(next);

        // A run can open when it is not followed by whitespace, and either is not followed by
        // punctuation or is followed by punctuation while the character before it is punctuation or whitespace.
        if (!isnextwhitespace)
        {
            if (!isnextPunctuation || (isnextPunctuation && (isBeforePunctuation || isBeforwhitespace)))
                canOpen = true;
        }

        // A run can close when it is not preceded by whitespace, and either is not preceded by
        // punctuation or is preceded by punctuation while followed by punctuation or whitespace.
        if (!isBeforwhitespace)
        {
            if (!isBeforePunctuation || (isBeforePunctuation && (isnextPunctuation || isnextwhitespace)))
                canClose = true;
        }

        // Underscore runs are stricter. They open only if they cannot also close or are preceded
        // by whitespace, and close only if they could not also open or are followed by whitespace.
        // FannyOpen keeps canOpen's value from before it is overwritten.
        if (after == '_')
        {
            bool FannyOpen = canOpen;
            canOpen = canOpen && (!canClose || isBeforwhitespace);
            canClose = canClose && (!FannyOpen || isnextwhitespace);
        }

        if (!canOpen && !canClose)
        {
            // Rewinding to the start position leaves the run unconsumed for other parsers.
            return Backtrack(m, startpos);
        }

        // Active is always set, and the opener and closer flags are added on top of it.
        PortStatus r = PortStatus.Active;
        if (canOpen)
        {
            r |= PortStatus.Opener;
        }

        if (canClose)
        {
            r |= PortStatus.Closer;
        }

        // The recorded entry covers exactly the delimiter run read above.
        DiagnosticContext o = new DiagnosticContext(a.__n7b51638aa412af78f1d99484(), ftsh, r);

        a.__n72e6ed4ee229fc2652542484(o);

        return StatusKey.fpur;
    }

    private StatusKey Backtrack(TextCursor a, int b)
    {
        TextCursor m = a;
        m.Seek(b);
        return StatusKey.Empty;
    }

    private sealed class MergeContext
    {
        public DiagnosticContext Opener,
        Closer;

        /// <summary>
        /// These predicates are used with FindIndex to find the host node owned by the current
        /// opener or closer.
        /// </summary>
        internal bool MatchesStartDelimiter(RenderProcessorBase n) => n as PageCacheHost is PageCacheHost c && c.GetOwner() == this.Opener;

        internal bool MatchesEndDelimiter(RenderProcessorBase n) => n as PageCacheHost is PageCacheHost d && d.GetOwner() == this.Closer;
    }
}
