/*
 * Splits a path string on spaces and slashes and turns each segment into a child node. The first
 * of four type tests that matches a segment decides its node type, and the node is stored in
 * eisa.ffuu under a StringTable key. The constructor keeps the path and info for BuildTree, and
 * Bind does nothing.
 */
using System;
using System.Collections;

internal sealed class PathTreeBuilder : NamedObjectBase
{
    public PathTreeBuilder(string path, DocumentInfo2 info)
    {
        eisc = path;
        eisa = info;
        eisf = true;
    }

    public override void Bind(DocumentInfo2 info)
    {
    }

    public override void BuildTree()
    {
        string text;
        Stack stack = new Stack();
        string input = eisc;
        char[] separator = new char[2] { ' ', '/' };
        // Pieces that are empty or whitespace-only are dropped before they go on the stack.
        foreach (string text2 in StringMatcher.dqce(input, separator))
        {
            if (text2.Trim().Length > 0)
            {
                stack.Push(text2);
            }
        }

        // Popping the stack processes segments in reverse. For "a/b", b is handled before a.
        // Segments that match none of the tests are discarded.
        while (stack.Count > 0)
        {
            text = (stack.Pop() as string);
            if (FontLookup.dayp(text))
            {
                uv uv = new uv(text, eisa);
                // The uv node gets its eisd from gje.bzlr but is not given a BuildTree call,
                // unlike the other three node types.
                uv.eisd = gje.bzlr(StringTable.bcuv(516021678), text).ToString();
                // Each key is added only if absent, so the first segment processed, which is the
                // one nearest the end of the path, keeps the slot.
                if (!eisa.ffuu.Contains(StringTable.bcuv(516021678)))
                {
                    eisa.ffuu.Add(StringTable.bcuv(516021678), uv);
                }
            }
            else if (uon.fohc(text))
            {
                uon uon = new uon(text, eisa);
                uon.BuildTree();
                if (!eisa.ffuu.Contains(StringTable.bcuv(516021694)))
                {
                    eisa.ffuu.Add(StringTable.bcuv(516021694), uon);
                }
            }
            else if (nsz.dpjp(text))
            {
                nsz nsz = new nsz(text, eisa);
                nsz.BuildTree();
                if (!eisa.ffuu.Contains(StringTable.bcuv(516021584)))
                {
                    eisa.ffuu.Add(StringTable.bcuv(516021584), nsz);
                }
            }
            else if (bgm.auga(text))
            {
                bgm bgm = new bgm(text, eisa);
                bgm.BuildTree();
                if (!eisa.ffuu.Contains(StringTable.bcuv(516021658)))
                {
                    eisa.ffuu.Add(StringTable.bcuv(516021658), bgm);
                }
            }
        }
    }
}
