/// <summary>
/// Parses a font shorthand into six azsf slots, in the order of Parser.properties: size, family,
/// line height, style, variant and weight. ParseStyle either copies every slot from the parent
/// scope or splits the text from the right. It takes the family first, then the size token with an
/// optional slash and line height, then any leading words for style, variant and weight. Size and
/// family are required. An EvaluationException gets host and context details added before it is
/// rethrown.
/// </summary>
internal sealed class FontShorthandValue : CommandBase2
{
    /// <summary>
    /// Pads azsf with nulls until index is valid. With Count 2 and index 5, four nulls are added
    /// before the store.
    /// </summary>
    private void SetAt(IBlendResult value, int index)
    {
        while (azsf.Count < index + 1)
        {
            azsf.Add(null);
        }

        azsf[index] = value;
    }

    internal sealed class Parser : FactoryBase2
    {
        /// <summary>
        /// The index order here is the slot order used by SetAt and by the final size and family
        /// check.
        /// </summary>
        private static PropertyId[] properties;

        static Parser()
        {
            PropertyId[] array = new PropertyId[6];
            array[0] = PropertyId.PR_FONT_SIZE;
            array[1] = PropertyId.PR_FONT_FAMILY;
            array[2] = PropertyId.PR_LINE_HEIGHT;
            array[3] = PropertyId.PR_FONT_STYLE;
            array[4] = PropertyId.PR_FONT_VARIANT;
            array[5] = PropertyId.PR_FONT_WEIGHT;
            properties = array;
        }

        public override IBlendResult ParseStyle(ChainedScope scope, string text, ElementBase4 owner)
        {
            try
            {
                FontShorthandValue shorthand = new FontShorthandValue();
                shorthand.amsr(text);
                string specified = text;
                IBlendResult result;
                // When the text equals this lookup string, each slot takes the parent scope's
                // value for the same property.
                if (StringTable5.Lookup(-844740205).Equals(specified))
                {
                    for (int index = properties.Length - 1; index >= 0; index--)
                    {
                        result = scope.LookupInParent((int)properties[index]);
                        shorthand.SetAt(result, index);
                    }
                }
                else
                {
                    // Pre-filling six nulls makes sure azsf indices 0 to 5 exist for the reads
                    // below.
                    for (int index = properties.Length - 1; index >= 0; index--)
                    {
                        shorthand.SetAt(null, index);
                    }

                    // A non-null match on the whole text makes the parser return null instead of a
                    // shorthand.
                    result = __n99796f98d69b0118bf69ca4a(specified);
                    if (result != null)
                    {
                        return null;
                    }

                    int spaceIndex = text.IndexOf(' ');
                    // A single quote takes precedence over a double quote. At least one word must
                    // come before the first quote, so a text that opens with a quoted name throws.
                    int quoteIndex = (text.IndexOf('\'') == -1) ? text.IndexOf('"') : text.IndexOf('\'');
                    if (spaceIndex == -1 || (quoteIndex != -1 && spaceIndex > quoteIndex))
                    {
                        throw new EvaluationException(StringTable5.Lookup(-843832924) + text + StringTable5.Lookup(-844745277));
                    }

                    FactoryBase2 maker = null;
                    int start = spaceIndex + 1;
                    int end;
                    bool done = false;
                    int commaIndex = text.IndexOf(',');
                    // Finds where the family starts. With no comma or quote, the family is
                    // everything after the first space, so in "12px Arial" it is "Arial".
                    // Otherwise it starts at the quote or at the word holding the first comma. The
                    // loop runs at most twice, because the comma branch clears commaIndex.
                    while (!done)
                    {
                        if (commaIndex == -1)
                        {
                            if (quoteIndex != -1)
                            {
                                start = quoteIndex;
                            }

                            maker = ElementBase4.bnrp((int)properties[1]);
                            result = maker.ParseStyle(scope, specified.Substring(start), owner);
                            shorthand.SetAt(result, 1);
                            done = true;
                        }
                        else
                        {
                            if (quoteIndex != -1 && quoteIndex < commaIndex)
                            {
                                start = quoteIndex;
                                quoteIndex = -1;
                            }
                            else
                            {
                                start = text.LastIndexOf(' ', commaIndex) + 1;
                            }

                            commaIndex = -1;
                        }
                    }

                    // The size token is the word just before the family. For "12px/1.5 Arial" it
                    // runs from 0 up to the space at 8, and the slash then splits it into size and
                    // line height.
                    end = start - 1;
                    start = text.LastIndexOf(' ', end - 1) + 1;
                    text = StringHelper.bima(specified, start, end);
                    int slashIndex = text.IndexOf('/');
                    string sizeText = StringHelper.bima(text, 0, (slashIndex == -1) ? text.Length : slashIndex);
                    maker = ElementBase4.bnrp((int)properties[0]);
                    result = maker.ParseStyle(scope, sizeText, owner);
                    // The size is stored in scope under its property before the line height is
                    // parsed.
                    scope.__n72469eeab6a017daec138641((int)properties[0], result);
                    shorthand.SetAt(result, 0);
                    if (slashIndex != -1)
                    {
                        string heightText = text.Substring(slashIndex + 1);
                        maker = ElementBase4.bnrp((int)properties[2]);
                        result = maker.ParseStyle(scope, heightText, owner);
                        shorthand.SetAt(result, 2);
                    }

                    // Each word before the size token is offered to weight, variant and style in
                    // that order. Every slot that is still empty gets a try, and each maker
                    // receives the text as changed by the previous maker's ehdb.
                    if (start != 0)
                    {
                        end = start - 1;
                        text = StringHelper.bima(specified, 0, end);
                        start = 0;
                        spaceIndex = text.IndexOf(' ');
                        do
                        {
                            end = (spaceIndex != -1) ? spaceIndex : text.Length;
                            string name = StringHelper.bima(text, start, end);
                            int position = 6;
                            while (--position >= 3)
                            {
                                if (shorthand.azsf[position] == null)
                                {
                                    maker = ElementBase4.bnrp((int)properties[position]);
                                    name = maker.ehdb(name);
                                    result = maker.__n99796f98d69b0118bf69ca4a(name);
                                    if (result != null)
                                    {
                                        shorthand.SetAt(result, position);
                                    }
                                }
                            }

                            start = end + 1;
                            spaceIndex = text.IndexOf(' ', start);
                        }
                        while (end != text.Length);
                    }
                }

                // Both branches reach this check, so an inherited shorthand whose parent lacks a
                // size or family also throws.
                if (shorthand.azsf[0] == null || shorthand.azsf[1] == null)
                {
                    throw new EvaluationException(StringTable5.Lookup(-843832753) + text + StringTable5.Lookup(-844745277));
                }

                return shorthand;
            }
            catch (EvaluationException ex)
            {
                ex.axoe(scope.GetHost().bpce());
                ex.eggh(ehdd());
                throw ex;
            }
        }
    }
}
