/// <summary>
/// Abstract base that exposes a pattern string and a match test against a dictionary and a file.
/// </summary>
internal abstract class TokenMatcher
    {
        public abstract string GetPattern();

        public abstract bool Match(IPdfDictionary dictionary, IDocumentFile file);
    }
