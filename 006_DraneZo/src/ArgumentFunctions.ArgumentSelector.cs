internal sealed partial class ArgumentFunctions : mlg
{
    /// <summary>
    /// Selects the first or the second child argument depending on the token.
    /// </summary>
    internal sealed class ArgumentSelector : rkl
    {
        /// <summary>
        /// Token 12 picks the first child and token 13 the second; any other token returns null
        /// without calling the extractor.
        /// </summary>
        public override LiteralBase Invoke(int token, LiteralBase parent, ParserBase extractor, ParseContext param)
        {
            var specifiedIndex = -1;
            var children = parent.__nc904c10623b5b4361c9b020c();
            if(token == 12)
            {
                specifiedIndex = 0;
            }
            else if(token == 13)
            {
                specifiedIndex = 1;
            }
            // The chosen child goes to the extractor with param and param.duuo(); token 13 needs
            // at least two children, which ArgumentExpander's Resolve produces from one.
            return specifiedIndex >= 0 ? extractor.__n0d05247963d3cf1e90daf966(
                children[specifiedIndex], param, param.duuo()) : null;
        }
    }
}
