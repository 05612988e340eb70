/*
 * Element properties extended with a style sheet, resources and a settable title.
 */
using DraneZo;



internal interface IResourceHolder : IElementProperties
{
    IStyleSheet GetStyle();

    IResourceSet GetResources();

    string GetTitle();

    void SetTitle(string title);
}
