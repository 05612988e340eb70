/// <summary>
/// Character cursor over loaded text with current, next, peek, first, last and indexed access,
/// along with scoring, ranking and measuring by token kind.
/// </summary>
internal interface ITokenCounter {
    int Position();
    char Current();
    char Next();
    char Peek();
    /// <summary>
    /// Score is overloaded to take either a dictionary of kinds or a single kind, and returns an
    /// int in both forms.
    /// </summary>
    int Score(System.Collections.Generic.Dictionary<TokenKind, object> entries);
    int Score(TokenKind kind);
    int Total();
    int Rank(TokenKind kind);
    int Measure(System.Collections.Generic.Dictionary<TokenKind, object> entries);
    char Last();
    char First();
    int Depth();
    int Length();
    void Load(string text);
    System.Collections.Generic.Dictionary<string, object> Properties();
    System.Collections.Generic.IDictionary<TokenKind, object> Entries();
    char CharAt(int index);
    int Index();
}
