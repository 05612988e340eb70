internal sealed partial class ArgumentFunctions
{
    /// <summary>
    /// Inserts a second argument when only one argument was resolved.
    /// </summary>
    internal sealed class ArgumentExpander : mlg.mlh
    {
        /// <summary>
        /// Resolves through the base class, then pads a result that holds exactly one argument to
        /// two; results with zero or several arguments come back unchanged.
        /// </summary>
        public override LiteralBase Resolve(ParseContext input,
            string text, wxm extraction)
        {
            var ret = base.Resolve(input, text, extraction);
            if(ret.__nc904c10623b5b4361c9b020c().Count == 1)
            {
                // The resolver from wxm.fynm(13) supplies the value inserted at index 1, after the
                // sole argument.
                var separatorBuilder = wxm.fynm(13);
                ret.__nc904c10623b5b4361c9b020c().Insert(1,
                    separatorBuilder.Resolve(input, ResourceLookup.etmo(488601757), extraction));
            }
            return ret;
        }
    }
}
