/*
 * Reads a cell reference out of a tagged, length-prefixed record stream.
 */
using Aspose.Cells.Tables;
namespace Aspose.Cells
{
    internal sealed class RecordComponent
    {
        internal CellRef Reference;

        public RecordComponent()
        {
        }

        /// <summary>
        /// Builds and returns a new component, leaving this instance untouched. Tags are read until
        /// one of kind 0. Kind 1 reads a cell reference, with a later one replacing an earlier one,
        /// and any other kind is skipped by its payload size.
        /// </summary>
        internal RecordComponent Deserialize(RecordReader4 reader)
        {
            RecordComponent component = new Aspose.Cells.RecordComponent();
            reader.ReadLengthAndPush();
            while (true)
            {
                ParseToken token = reader.ReadTag();
                if (token.Kind == 0)
                {
                    break;
                }
                if (token.Kind == 1)
                {
                    component.Reference = CellRef.Deserialize(reader);
                }
                else
                {
                    reader.SkipBytes((int)token.Payload);
                }
            }
            return component;
        }
    }
}
