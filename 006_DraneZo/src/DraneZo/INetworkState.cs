/*
 * DOM-exposed contract that reports the online state through its onLine property.
 */
namespace DraneZo
{
    [bdb]
    internal interface INetworkState
    {
        [DomName("onLine")]
        bool OnLine { get; }
    }
}
