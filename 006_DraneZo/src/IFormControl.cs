/// <summary>
/// Disposable form control with accessors for width, height, font, visibility, text, border style,
/// alignment and a list of TreeNode3 items. Both AddItem overloads return IFormControl, so
/// additions can be chained: one takes a string, the other a list of nodes.
/// </summary>
internal interface IFormControl : IDocumentObject, System.IDisposable {
    float GetWidth();
    void SetWidth(float width);
    float GetHeight();
    void SetHeight(float height);
    ChartFactory.FontSpec GetFont2();
    void SetFont(ChartFactory.FontSpec font);
    bool GetVisible();
    void SetVisible3(bool visible);
    string GetText2();
    void SetText2(string text);
    System.Collections.Generic.IList<TreeNode3> GetItems2();
    void SetItems2(System.Collections.Generic.IList<TreeNode3> items);
    BorderStyleKind GetBorderStyle();
    void SetBorderStyle(BorderStyleKind style);
    FontBase2 GetAlignment();
    void SetAlignment(FontBase2 alignment);
    IFormControl AddItem(string item);
    IFormControl AddItem(System.Collections.Generic.List<TreeNode3> items);
}
