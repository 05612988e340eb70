/*
 * Matches candidates whose text contains the search string literally, with or without case
 * sensitivity. When SkipUnreadableCharacters is on, characters flagged by the InvisibleCharTable
 * are removed first, so characters inserted between letters do not stop a match.
 */
using System;
using System.Text.RegularExpressions;

namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class TextSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// The search string is passed through Regex.Escape, so metacharacters such as . or * match
        /// only themselves.
        /// </summary>
        private readonly Regex m_pattern;
        private bool m_skipUnreadableCharacters;
        private InvisibleCharTable m_filter;

        /// <summary>
        /// This buffer is shared across calls to Matches, so one instance must not run Matches on
        /// several threads at once.
        /// </summary>
        private char[] m_buffer = new char[65536];

        public TextSearchCriteria(string searchString, bool isMatchCase)
        {
            ArgumentChecker.dtn(StringLookup.aix(1145186276), searchString);
            string escaped = Regex.Escape(searchString);
            // The 100 ms timeout makes IsMatch throw RegexMatchTimeoutException on slow inputs
            // rather than running without limit.
            m_pattern = isMatchCase
                ? new Regex(escaped, RegexOptions.None, TimeSpan.FromMilliseconds(100))
                : new Regex(escaped, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(100));
            SetUnreadableCharactersFilter(new InvisibleCharTable());
        }

        public Regex Pattern
        {
            get
            {
                return m_pattern;
            }
        }

        internal Regex GetPattern()
        {
            return m_pattern;
        }

        public bool SkipUnreadableCharacters
        {
            get
            {
                return m_skipUnreadableCharacters;
            }

            set
            {
                m_skipUnreadableCharacters = value;
            }
        }

        internal InvisibleCharTable GetUnreadableChars()
        {
            return m_filter;
        }

        private void SetUnreadableCharactersFilter(InvisibleCharTable filter)
        {
            m_filter = filter;
        }

        internal override bool Matches(PossibleWatermark value)
        {
            string text = value.Text;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            if (!SkipUnreadableCharacters)
            {
                return m_pattern.IsMatch(text);
            }

            // The buffer only grows and keeps its largest size for later calls.
            if (text.Length > m_buffer.Length)
            {
                m_buffer = new char[text.Length];
            }

            bool[] unreadable = GetUnreadableChars().wq();
            int length = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // The flag table is indexed by the character's UTF-16 code. For example, if the
                // table flags 'X', the text "aXb" is tested as "ab".
                if (!unreadable[c])
                {
                    m_buffer[length] = c;
                    length++;
                }
            }

            return m_pattern.IsMatch(new string(m_buffer, 0, length));
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
