/*
 * Paragraph settings with get and set for border, shading, spacing and keep-together, plus a
 * read-only indentation and tab stops that are added singly or as a list and removed one at a
 * time.
 */
using System.Collections.Generic;

internal interface IParagraphFormat
{
    hyf GetBorder();
    void SetBorder(hyf border);
    hyf GetShading();
    void SetShading(hyf shading);
    float GetSpacing();
    void SetSpacing(float spacing);
    bool IsKeepTogether();
    void SetKeepTogether(bool keepTogether);
    void AddTabs(List<Token> tabs);
    void AddTab(Token tab);
    eny GetIndentation();
    void RemoveTab(Token tab);
}
