using System;

internal sealed class EscapingWriter : vi
{
    /// <summary>
    /// Writes the text of the current instance with non-printable characters escaped.
    /// </summary>
    protected sealed class EscapedTextWriter : vi.vk
    {
        /// <summary>
        /// Escapes the characters of the given input that lie outside the printable ASCII range.
        /// </summary>
        /// <param name="input"></param>
        private static string Escape(string input)
        {
            // Null passes through as null rather than an empty string.
            if (input == null)
                return null;

            var sb = new System.Text.StringBuilder();
            char[] charArray = input.ToCharArray();
            foreach (var c in charArray)
            {
                // A single character above 255 switches the whole input to the converted form. The
                // loop stops at the first such character, and a marker is prepended once.
                if (c > 255)
                {
                    // The whole input is converted, not just the part from the matching character
                    // onward.
                    byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(input);
                    charArray = Array.ConvertAll(bytes, b => (char)b);
                    sb.Append(clm.aull(-531080738));
                    break;
                }
            }

            // Caches the escape text of the previous character so that runs of the same character
            // call aum.algx only once.
            char lc = '\0';
            string ls = null;
            foreach (var c in charArray)
            {
                // Control characters below space and everything above 127 are escaped. For
                // example, a tab becomes a backslash followed by aum.algx('\t').
                if (c < ' ' || c > 127)
                {
                    // The cache is reused only when ls is set and the character repeats. lc starts
                    // as '\0' but ls starts null, so a leading '\0' is still computed.
                    string s = ls != null && lc == c ? ls : aum.algx(c);
                    lc = c;
                    ls = s;
                    sb.Append('\\').Append(s);
                }
                else sb.Append(c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the escaped text of the given instance.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="context">The current instance.</param>
        /// <param name="returnPosition">If set to <c>true</c>, the writer's value is read and returned.</param>
        /// <returns></returns>
        public override long WriteCore(OutputWriter writer, SerializationContext context, bool returnPosition)
        {
            long d = 0;

            try
            {
                vi _this = (vi)context;

                // The position is read before anything is written; otherwise 0 is returned.
                if (returnPosition)
                {
                    d = (long)writer.__ne0027d15fa2dae5cc986654b();
                }

                bool utf = vzj.fkft(writer.__n5641ffdd88a692eaf768fdec());
                var sb = new System.Text.StringBuilder();
                string s = _this.__nb91aafcb0189686c4a11f546();
                string convS;
                // The extra conversion step runs only when both the writer check and the owner
                // check pass; otherwise the raw text is escaped.
                if (utf && _this.__n6a3ef58daa1ec9d511aab7c3().__nb4cd440f886d15f65a5bff84())
                {
                    convS = Escape(_this.__n6a3ef58daa1ec9d511aab7c3().__n95c78e5d2fc93b3218d61f84(s, _this));
                }
                else
                {
                    convS = Escape(s);
                }

                sb.Append(convS);

                writer.__n91920c0e7c3b5086f9254e47(sb.ToString());
            }
            catch (InvalidCastException exc)
            {
                throw new ParseException(exc.Message);
            }

            return d;
        }

        /// <summary>
        /// Writes the escaped text of the given instance asynchronously.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="context">The current instance.</param>
        /// <param name="returnPosition">If set to <c>true</c>, the writer's value is read and returned.</param>
        /// <returns></returns>
        public override async System.Threading.Tasks.Task<long> WriteCoreAsync(OutputWriter writer, SerializationContext context, bool returnPosition)
        {
            long d = 0;

            try
            {
                vi _this = (vi)context;

                // Same steps as WriteCore; keep both in step when changing either.
                if (returnPosition)
                {
                    d = (long)writer.__ne0027d15fa2dae5cc986654b();
                }

                bool utf = vzj.fkft(writer.__n5641ffdd88a692eaf768fdec());
                var sb = new System.Text.StringBuilder();
                string s = _this.__nb91aafcb0189686c4a11f546();
                string convS;
                if (utf && _this.__n6a3ef58daa1ec9d511aab7c3().__nb4cd440f886d15f65a5bff84())
                {
                    convS = Escape(_this.__n6a3ef58daa1ec9d511aab7c3().__n95c78e5d2fc93b3218d61f84(s, _this));
                }
                else
                {
                    convS = Escape(s);
                }

                sb.Append(convS);

                await writer.__nfe997d349627541476f8b061(sb.ToString());
            }
            catch (InvalidCastException exc)
            {
                throw new ParseException(exc.Message);
            }

            return d;
        }
    }
}
