/*
 * DOM-exposed, read-only access to the previous and next element siblings, published to script
 * callers as previousElementSibling and nextElementSibling.
 */
namespace DraneZo
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [ElementMarker]
    [bdb]
    [Config(ElementFlags.Interface | ElementFlags.Exposed)]
    internal interface ISiblingNavigator
    {
        [DomName("previousElementSibling")]
        AttributeContext PreviousElementSibling { get; }

        [DomName("nextElementSibling")]
        AttributeContext NextElementSibling { get; }
    }
}
