/*
 * Text handler that can also write raw byte data with a component size.
 */
namespace DraneZo
{
    internal interface IBufferWriter : IXmlTextHandler
    {
        void Write(int componentSize, byte[] data);
    }
}
