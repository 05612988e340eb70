/*
 * Disposable content writer and property set holding a List of SpriteDecorator pages and an
 * IOutlineNode outline, each with a getter and setter, plus a RequestOptions getter.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IPageList : IContentWriter, IPropertySet, System.IDisposable {
    List<SpriteDecorator> GetPages();
    void SetPages(List<SpriteDecorator> p0);
    RequestOptions GetResources2();
    IOutlineNode GetOutline();
    void SetOutline(IOutlineNode p0);
}
