/*
 * Helpers for run text. A field-parse state is built by parsing a default value. An enumerator
 * walks a run's characters and carries a table of entity strings for four character codes, along
 * with list, style and declaration state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using ZenbeMex;
using ZenbeMex.Fields;

internal static partial class RunTextHelper
{
    private sealed partial class FieldParseState
    {
        private bool isQuoted;
        private string name;
        private string value;

        internal FieldParseState(string defaultValue)
        {
            Parse(defaultValue);
        }
    }

    internal sealed partial class HtmlEntityEnumerator : IEnumerator
    {
        /// <summary>
        /// The keys are code points: 60 is '&lt;', 62 is '&gt;', 160 is the no-break space and 32
        /// is the space.
        /// </summary>
        private static readonly Dictionary<int, string> entities;

        static HtmlEntityEnumerator()
        {
            entities = new Dictionary<int, string>();
            entities.Add(60, SpecialCharCss.enm);
            entities.Add(62, SpecialCharCss.fen);
            entities.Add(160, SpecialCharCss.enx);
            entities.Add(32, SpecialCharCss.foa);
        }

        readonly StringBuilder builder;
        private int position = -1;
        private Run currentRun;
        private char[] chars;
        private bool isEscaped;
        private ListState listState;
        private DeclarationCollection declarations;
        private bool hasInheritedDeclarations;
        private DeclarationCollection inheritedDeclarations;

        internal HtmlEntityEnumerator(Run run, ElementNodeBase wordTransformedStyle)
        {
            currentRun = run;
            chars = run.Text.ToCharArray();
            // The builder's capacity is set to the run's character count.
            builder = StringBuilderFactory.Create(chars.Length);
            style = wordTransformedStyle;

            // Runs last, after the run, its characters, the builder and the style are all in
            // place.
            Initialize(this);
        }

        public bool MoveNext()
        {
            // Position starts at -1, so the first call lands on index 0. For the text "ab", the
            // calls return true, true and then false.
            position++;
            return position < chars.Length;
        }

        public void Reset()
        {
            position = -1;
        }
    }
}
