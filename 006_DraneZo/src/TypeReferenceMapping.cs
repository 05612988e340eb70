/*
 * Exposes TypeReference to the script engine through four constant fields, two read-only name
 * properties and one matching method. The constants 1, 2, 4 and 8 are distinct powers of two, so
 * any combination sums to a unique value, such as 1 + 4 = 5. CheckType passes a type name, a
 * namespace and such a flags value to cppt, and hands the boolean result to elfy.
 */
using System;

internal sealed class TypeReferenceMapping : StylePropertyGroupBase<TypeReference> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string TableName() {
        return ResourceStrings.yfi(990705856);
    }
    protected override void DefineFields(PropertyCollectionBase<TypeReference>.PropertyRegistrar registrar) {
        // elge registers a name with a fixed value from ecta, with no getter or setter.
        registrar.elge(ResourceStrings.yfi(990705463), ecta(1d));
        registrar.elge(ResourceStrings.yfi(990705428), ecta(2d));
        registrar.elge(ResourceStrings.yfi(990705423), ecta(4d));
        registrar.elge(ResourceStrings.yfi(990705510), ecta(8d));
        registrar.elgc(ResourceStrings.yfi(990705500), ValueKind.ReadOnly, new PropertyGetter<TypeReference, CssValue>(GetTypeName), (PropertySetter<TypeReference, CssValue>)null);
        registrar.elgc(ResourceStrings.yfi(990705475), ValueKind.ReadOnly, new PropertyGetter<TypeReference, CssValue>(GetTypeNamespace), (PropertySetter<TypeReference, CssValue>)null);
        registrar.elgb(ResourceStrings.yfi(990676649), new MethodDelegate<TypeReference, CssValue[], CssValue>(CheckType));
    }
    private CssValue GetTypeName(TypeReference reference) {
        return elfy(reference.TypeName);
    }
    private CssValue GetTypeNamespace(TypeReference reference) {
        return elfy(reference.TypeNamespace);
    }
    private CssValue CheckType(TypeReference reference, CssValue[] arguments) {
        // Direct casts: a name or namespace argument that is not a string throws
        // InvalidCastException, while null passes through to cppt.
        string typeName = (string)arguments[0].aalw();
        string typeNamespace = (string)arguments[1].aalw();
        // The flags value goes through ChangeType, so 5.0 becomes 5 and a negative number throws
        // OverflowException.
        ulong flags = (ulong)System.Convert.ChangeType(arguments[2].aalw(), typeof(ulong));
        bool matches = reference.cppt(typeName, typeNamespace, flags);
        // The cast to object selects elfy's object overload for the bool.
        return elfy((object)matches);
    }
}
