/*
 * Widens an int to long and hands it to the inherited exdw.
 */
namespace DraneZo
{
    internal sealed class IntegerWriter : ValueSink
    {
        public void WriteInt(int pageNo)
        {
            exdw((long)pageNo);
        }
    }
}
