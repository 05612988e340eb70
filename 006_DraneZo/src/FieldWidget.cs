/// <summary>
/// Exposes the widgets of a form field kept in the array returned by dwdy(): it reports their
/// count, makes handles by index and finds one by name. Handles are WidgetHandle objects built from
/// the inherited aszq and aszr plus an index; FindWidget also passes that 1-based position to
/// Document.eiye before returning the handle.
/// </summary>
internal sealed class FieldWidget : FieldWidgetBase {
    internal FieldWidget(PdfDictionary2 a, DraneZo.Forms.Field b) : base(a, b) {
    }

    public override int Count() {
        IPdfArrayOwner a = dwdy();
        if (a != null) {
            return a.ymu();
        }
        return 0;
    }

    public override FieldItem GetWidget(int a) {
        return new WidgetHandle(aszq, a, aszr);
    }

    public override FieldItem FindWidget(string a) {
        // num is 1-based and also counts null entries, because it is incremented before the null
        // check; a match at the third array element gives num 3.
        int num = 0;
        if (dwdy() != null) {
            foreach (IPdfValue current in dwdy()) {
                num++;
                if (current == null)
                    continue;

                if (current.blhu() && current.xid().bodi() == a) {
                    DraneZo.Document.eiye((PdfContext)aszq, num);
                    return new WidgetHandle(aszq, num, aszr);
                }
                
                if (!current.blht())
                    continue;

                // An array entry matches when it has one element whose bodi() equals the name, or,
                // below, two elements of which either does; arrays of any other length are
                // skipped.
                if (current.xid().ymu() == 1) {
                    if (current.xid()[0] == null || !(current.xid()[0].xid().bodi() == a))
                        continue;
                    DraneZo.Document.eiye((PdfContext)aszq, num);
                    return new WidgetHandle(aszq, num, aszr);
                }

                if (current.xid().ymu() != 2 ||
                    (current.xid()[0] == null || !(current.xid()[0].xid().bodi() == a)) &&
                    (current.xid()[1] == null || !(current.xid()[1].xid().bodi() == a)))
                    continue;

                DraneZo.Document.eiye((PdfContext)aszq, num);
                return new WidgetHandle(aszq, num, aszr);
            }
            return null;
        }
        return null;
    }
}
