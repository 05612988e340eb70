/*
 * DOM node holding a double value alongside a text form that can be set.
 */
namespace DraneZo
{
    internal interface INumericNode : IDomNode
    {
        double GetValue();
        void SetValue(double value);

        string GetText2();
        void SetText(string text);
    }
}
