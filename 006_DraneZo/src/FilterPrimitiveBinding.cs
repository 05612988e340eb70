/*
 * Gives script read access to six members of a FilterPrimitive. Each StringTable name is
 * registered with a getter and no setter; five getters wrap a plain value through cxub, while
 * GetResult converts an object through ValueConverter.
 */
using System;

internal sealed class FilterPrimitiveBinding : ElementBinding<FilterPrimitive> {
    public FilterPrimitiveBinding(BindingContext context) : base(context){
    }

    public override string TagName {
        get {
            return StringTable.zlf(-880884682);
        }
    }
    protected override void RegisterProperties(AttributeRegistry<FilterPrimitive>.Builder builder) {
        // The setter argument is null for every member here, unlike bindings such as
        // CompactElementBinding that pass one.
        builder.cxuh(StringTable.zlf(-880884711), MemberKind.Element, new System.Func<FilterPrimitive, ScriptValue2>(primitive => cxub(primitive.doyg())), null);
        builder.cxuh(StringTable.zlf(-880884504), MemberKind.Element, new System.Func<FilterPrimitive, ScriptValue2>(primitive => cxub(primitive.doyh())), null);
        builder.cxuh(StringTable.zlf(-880884483), MemberKind.Element, new System.Func<FilterPrimitive, ScriptValue2>(GetX), null);
        builder.cxuh(StringTable.zlf(-880884532), MemberKind.Element, new System.Func<FilterPrimitive, ScriptValue2>(GetY), null);
        builder.cxuh(StringTable.zlf(-880884514), MemberKind.Element, new System.Func<FilterPrimitive, ScriptValue2>(GetResult), null);
        builder.cxuh(StringTable.zlf(-880884576), MemberKind.Element, new System.Func<FilterPrimitive, ScriptValue2>(GetStrength), null);
    }

    private ScriptValue2 GetX(FilterPrimitive primitive) {
        return cxub(primitive.doyi());
    }

    private ScriptValue2 GetY(FilterPrimitive primitive) {
        return cxub(primitive.doyj());
    }

    private ScriptValue2 GetResult(FilterPrimitive primitive) {
        // A null from doyk is returned as null without calling ValueConverter; any other value
        // goes through dygb with ckio() and is finished by dyfz.
        var value = primitive.doyk();
        return value == null ? null : ValueConverter.dygb(value, ckio()).dyfz();
    }

    private ScriptValue2 GetStrength(FilterPrimitive primitive) {
        return cxub(primitive.doyl());
    }
}
