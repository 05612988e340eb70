/*
 * A NumberFormatterBase with minimal behaviour: GetIndex returns 0 for any text, including null,
 * and Accept only switches clipping off on the context's canvas. GetKey and ToString return
 * decoded strings.
 */
using System;
internal sealed class EmptyTemplate : NumberFormatterBase {
        public override String GetKey () {
                return StringDecoder2.GetString (1581196397);
        }
        public override Int32 GetIndex (String text) {
                return 0;
        }
        public override void Accept (IGraphicsContext3 context) {
                context.GetCanvas ().SetClip (false, ClipMode.None);
        }
        public override String ToString () {
                return StringDecoder2.GetString (1581196388);
        }
}
