/*
 * Reads one row or column state message: its uid and its user-hidden, filtered and pivot-hidden
 * flags.
 */
namespace Aspose.Cells.Numbers13
{
	internal class RowOrColumnState
	{
        internal TSPUUID row_or_column_uid;

		internal bool user_hidden;

		internal bool filtered;

		internal bool pivot_hidden;

        /// <summary>
        /// Fills the instance it is called on and returns that same instance when a tag with field
        /// index 0 arrives. Unknown fields are skipped by wire type, and fields absent from the
        /// data keep their current values.
        /// </summary>
        internal RowOrColumnState Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
        {
            int end = impProtobuf.ReadLength();

            RowOrColumnState result = new RowOrColumnState();
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: // Message ends here
                        return this;
                    case 1:
                        this.row_or_column_uid = TSPUUID.Read(impProtobuf);
                        break;
                    case 2:
                        this.user_hidden = impProtobuf.ReadBool();
                        break;
                    case 3:
                        this.filtered = impProtobuf.ReadBool();
                        break;
                    case 4:
                        this.pivot_hidden = impProtobuf.ReadBool();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;

                }
            }
        }
    }
}
