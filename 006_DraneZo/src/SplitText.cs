/*
 * Keeps a string with an array of cut offsets, and gives the prefix up to any offset, the suffix
 * from it, or the whole text with a separator inserted at each cut.
 */
using System.Text;

internal sealed class SplitText
    {
        private int[] offsets;

        private string text;

        private int count;

        /// <summary>
        /// Count is taken once from the array length, and the array is stored as given, so
        /// GetOffsets hands back the same array.
        /// </summary>
        private SplitText(string value, int[] segmentOffsets)
        {
            text = value;
            offsets = segmentOffsets;
            count = segmentOffsets.Length;
        }

        public int GetSegmentCount()
        {
            return count;
        }

        public string GetSegment(int index)
        {
            // Each segment starts at position 0, so it is the prefix up to offsets[index]; an
            // index outside the array throws IndexOutOfRangeException.
            return StringHelper.bima(text, 0, offsets[index]);
        }

        public string GetSuffix(int index)
        {
            return text.Substring(offsets[index]);
        }

        public int[] GetOffsets()
        {
            return offsets;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            // Each piece runs from the previous offset to the current one; for example, offsets
            // {2, 5} give text[0..2], text[2..5], then the remainder from 5.
            for (int i = 0; i < count; i++)
            {
                stringBuilder.Append(StringHelper.bima(text, num, offsets[i]) + StringTable5.Lookup(-844748075));
                num = offsets[i];
            }

            CollectionExtensions3.AppendFrom(stringBuilder, text, num);
            return stringBuilder.ToString();
        }
    }
