/*
 * Font descriptor that also exposes its items, owning element and a settable owner name.
 */
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Facades;
using DraneZo.Annotations;
internal interface IAnnotationOwner : IFontDescriptor
{
    ObservableItemList GetItems();
    ElementBase5 GetOwnerElement();
    string GetOwnerName();
    void SetOwnerName(string name);
}
