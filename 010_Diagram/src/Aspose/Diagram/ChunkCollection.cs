/*
 * Ordered list of RecordNode items: AddNode appends, and RemoveNode removes by reference.
 */
namespace Aspose.Diagram
{
    internal sealed class ChunkCollection : Aspose.Diagram.Collection<RecordNode>
    {
        public ChunkCollection()
        {
        }

        public int AddNode(RecordNode node)
        {
            base.InnerList.Add(node);
            // Zero-based index of the node just appended, which is the count minus one.
            int num1 = base.InnerList.Count - 1;
            return num1;
        }

        public void RemoveNode(RecordNode node)
        {
            base.InnerList.Remove(node);
        }
    }
}
