internal sealed partial class DocumentNode : DocumentBase, IDocument
{
    /// <summary>
    /// Writes a node as a PDF content-stream fragment that saves graphics state (q), sets the
    /// node's matrix (cm) and restores it (Q).
    /// </summary>
    private sealed class DocumentSerializer : ContentSerializerBase
    {
        #region Methods
        /// <summary>
        /// Output is q, newline, matrix numbers, newline, cm, newline, Q, with no trailing newline;
        /// returns the writer position after q when recordPosition is true, otherwise 0.
        /// </summary>
        private long Serialize(ContentWriter writer, SerializableItem item, bool recordPosition)
        {
            var localVar_num = 0L;
            var localVar_node = ((DocumentNode)item);
            string localVar_strcopy_nl = new string('\n', 1);

            writer.Write(("q"));
            // The position is read after q has been written, so it points at the newline that
            // precedes the matrix.
            if (recordPosition)
                localVar_num = writer.GetPosition();

            ////// first append points of matrix
            writer.Write(localVar_strcopy_nl);
            // The matrix operands must come before cm, because PDF operators take the operands
            // written ahead of them.
            MatrixSerializer.GetInstance().Serialize(writer, localVar_node.GetMatrix());

            ////// then, append cm operator
            writer.Write(localVar_strcopy_nl + ("cm"));

            writer.Write(localVar_strcopy_nl + ("Q"));

            return localVar_num;
        }
        #endregion
    }
}
