/// <summary>
/// Creates element nodes and, only when FeatureFlags.eiqu() returns true, applies the flag's value
/// through AttributeSetter.ejgc or LayoutRef.eirz. WriteElements first runs
/// __nedb0af87fdb8ff5b0883b0b6. It then adds to LayoutRegistry a new ChildElement when the registry
/// is a Container2 but not an aavv, and otherwise a node from __na0dc0ae4c8f635b924613b9b. Whether
/// or not the flag holds, it then drains the repository by calling Fetch until HasItems is false,
/// discarding what is fetched.
/// </summary>
internal sealed class ElementWriter : ElementWriterBase {
    public override ElementNode7 CreateElement(Environment2 environment)
    {
        ElementNode7 element = new ElementNode7();
        if (FeatureFlags.eiqu()) {
            AttributeSetter.ejgc(element, FeatureFlags.__n0c3ec6b2835b7764f44b827d());
        }
        return element;
    }

    public override void WriteElements(IRepository2<Item2> repository, Environment2 environment)
    {
        if (FeatureFlags.eiqu()) {
            __nedb0af87fdb8ff5b0883b0b6();
            if (LayoutRegistry is Container2 && !(LayoutRegistry is aavv)) {
                ChildElement child = new ChildElement();
                AttributeSetter.ejgc(child, FeatureFlags.__n0c3ec6b2835b7764f44b827d());
                LayoutRegistry.__neaa516fa2f34e1892d2923e2(child);
            } else {
                ElementNode7 node = __na0dc0ae4c8f635b924613b9b();
                LayoutRegistry.__neaa516fa2f34e1892d2923e2(node);
            }
        }
        while (repository.HasItems()) {
            repository.Fetch();
        }
    }

    internal override void __nedb0af87fdb8ff5b0883b0b6()
    {
        LayoutRef layoutRef = __nc4e8fa4b4c28632d92d8e6bd();
        layoutRef.eirz(FeatureFlags.__n0c3ec6b2835b7764f44b827d());
    }
}
