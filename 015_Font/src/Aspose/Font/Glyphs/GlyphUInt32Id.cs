/*
 * Identifies a glyph by an unsigned 32-bit index. Two instances are equal when their numbers
 * match, even if they are different objects, and the number also supplies the hash code and the
 * text form. One shared instance with index 0 is exposed as NotDefId.
 */
namespace Aspose.Font.Glyphs {
    public class GlyphUInt32Id : GlyphId {
        private static readonly GlyphUInt32Id notDefId;
        private uint value;
        public GlyphUInt32Id(uint value) {
            this.value = value;
        }
        /// <summary>
        /// NotDefId returns this one object every time, and Value has a setter, so setting Value on
        /// NotDefId changes it for every holder.
        /// </summary>
        static GlyphUInt32Id() {
            notDefId = new GlyphUInt32Id(0u);
        }
        public static GlyphUInt32Id NotDefId {
            get {
                return notDefId;
            }
        }
        public uint Value {
            get {
                return value;
            }
            set {
                this.value = value;
            }
        }
        public override string ToString() {
            return value.ToString();
        }
        public override bool Equals(object obj) {
            GlyphUInt32Id other = obj as GlyphUInt32Id;
            if (other == null) {
                return false;
            }
            return value == other.value;
        }
        /// <summary>
        /// A null left side equals only null; otherwise Equals decides, so an id equals only
        /// another GlyphUInt32Id with the same number.
        /// </summary>
        public static bool operator ==(GlyphUInt32Id obj1, object obj2) {
            return (object)obj1 == null ? obj2 == null : obj1.Equals(obj2);
        }
        public static bool operator !=(GlyphUInt32Id obj1, object obj2) {
            return (object)obj1 == null ? obj2 != null : !obj1.Equals(obj2);
        }
        public override int GetHashCode() {
            return value.GetHashCode();
        }
        public override GlyphUInt32Id ToGlyphUInt32Id() {
            return this;
        }
    }
}
