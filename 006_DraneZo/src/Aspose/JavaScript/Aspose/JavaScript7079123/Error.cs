using DraneZo;
using System;

namespace Aspose.JavaScript.Aspose.JavaScript7079123 {
    [Serializable]
    internal sealed class Error : JObject {
        // Fields:
        private osr global;

        // Constructors:
        public Error(osr global)
            : this(global, string.Empty) {
        }

        /// <summary>
        /// The empty-message constructor delegates here; the message is set only after the base
        /// constructor runs, because it is stored in this object's own property table.
        /// </summary>
        public Error(osr global, string message)
            : base(global.cnln().eepr()) {
            this.global = global;
            this.Message(message);
        }

        // Properties:
        private string Message() {
            return ((DictionaryObject)this).dhej(sqm.dbzd(-96814333)).ToString();
        }

        private void Message(string message) {
            // Stores the message, wrapped by global.cnln().djjn, under the same key that the
            // Message getter reads back.
            this.dhej(sqm.dbzd(-96814333), (Instance)this.global.cnln().djjn(message));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override object Value() {
            // Value yields the stored message text, which ToString then returns.
            return (object)this.Message();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string ClassName() {
            return sqm.dbzd(-96477319);
        }

        // Methods:
        public override string ToString() {
            return ((Instance)this).Value().ToString();
        }
    }
}
