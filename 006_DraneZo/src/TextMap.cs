    /// <summary>
    /// A map from strings to INamedValues that reports empty when fycc() holds no entries.
    /// </summary>
    internal sealed class TextMap : xbn.xbq<string, INamedValues>
    {
        public bool IsEmpty()
        {
            return fycc().Count == 0;
        }
    }
