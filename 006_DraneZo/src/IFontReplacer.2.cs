internal interface IFontReplacer
{
    /// <summary>
    /// Replaces source with target, where both are DraneZo.Text.Font instances.
    /// </summary>
    void ReplaceFont(DraneZo.Text.Font source, DraneZo.Text.Font target);
    bool HasEmbedded();
    IContentBuilder GetFontInfo();
}
