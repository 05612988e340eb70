/*
 * A node holding one float scale. The scale is parsed from an opcode string and applied to a
 * graphics state's matrix only inside a fixed range. It is turned back into text by putting the
 * formatted number into a table string's placeholder.
 */
using System;

    internal sealed class ScaleValue : NodeBase
    {
        private float width_;

        [System.Runtime.CompilerServices.SpecialName()]
        public override string __n72fa31ff95efde9dd909342d()
        {
            return StringTable.cpps(-1036164411);
        }

        public float GetScale()
        {
            return width_;
        }

        public void SetScale(float value)
        {
            width_ = value;
        }

        public override int __ndae2e72415b7c77594a04b62(string opcode)
        {
            __n86421c20b967617810474e7e(opcode);
            // Drops the first two characters and the last one. For a six-character opcode,
            // Substring(2, 3) takes characters 2 to 4. Opcodes shorter than three characters make
            // Substring throw, and exactly three leave an empty string for Parse.
            width_ = float.Parse(opcode.Substring(2, opcode.Length - 1 - 2), fmh.blmi);
            return 0;
        }

        public override void ApplyTo(IGraphicsState pdfAnnotator)
        {
            // Values outside 0.25 to 999.75 inclusive are ignored, and the matrix stays unchanged.
            if (width_ >= 0.25 && width_ <= 999.75)
                pdfAnnotator.GetMatrix().__n6a46b5379c9eccbd88495b67((float)width_, __nb7ca4755e845c8d8db753986());
        }

        public override string ToString()
        {
            string StrNumEsp = __n64f3ecfd99fa15934308ff8b(width_, fmh.blmg);
            string Rtn = string.Concat(fmh.blmf, StringTable.cpps(-1036164401).Replace(StringTable.cpps(-1036708288), StrNumEsp));
            return __ncf201b36f60aa14c1b72824c(Rtn);
        }
    }
