/*
 * Generic singly linked node with a Value and a Next link. Both can be read through dynamic member
 * lookup by precomputed name hash, and the node can be converted to a node of another element
 * type.
 */
using System;

internal sealed partial class LinkedNode4<T0> : DynamicMemberBase, IRetrievableSource, IPropertyAccessor, IAccessor

{

    public T0 Value;

    public LinkedNode4<T0> Next;

    protected static void Assign<T_c>(LinkedNode4<T_c> self, T_c value, LinkedNode4<T_c> next)

    {

        self.Value = value;

        self.Next = next;

    }

    public static object ConvertOrNull<T_c_c>(IRetrievableSource obj)

    {

        if (obj == null)

            return null;

        else

            return obj.ConvertTo<T_c_c>();

    }

    public object ConvertTo<T_c>()

    {

        // When StringOps.ahgm accepts the type pair, the same instance is returned. Otherwise a
        // new node is made and every member named by DynamicHelper is copied across by get and
        // set.
        if (StringOps.ahgm(typeof(T0), typeof(T_c)))

            return this;

        else

        {

            var ret = new LinkedNode4<T_c>(default(Handle3));

            var names = DynamicHelper.GetMemberNames(this);

            int i = 0;

            while (i < names.Count)

            {

                var name = names[i++];

                DynamicHelper.SetMember(ret, name, DynamicHelper.GetMember(this, name));

            }

            return ret;

        }

    }

    public override object? GetFlags(string propertyName, int propertyHash, bool throwOnError, bool @base, bool self)

    {

        switch (propertyHash)

        {

            // Each case is a fixed hash for one member name; unknown hashes fall through to the
            // base lookup.
            case 1170195731: return Value;

            case 1224901875: return Next;

            default: return base.GetFlags(propertyName, propertyHash, throwOnError, @base, self);

        }

    }

    public override double GetNumberWithFlags(string propertyName, int propertyHash, bool throwOnError, bool self)

    {

        switch (propertyHash)

        {

            // Only Value has a numeric form here, converted through StringOps.ahgo; every other
            // hash, Next included, goes to the base.
            case 1170195731: return StringOps.ahgo(Value);

            default: return base.GetNumberWithFlags(propertyName, propertyHash, throwOnError, self);

        }

    }

    public override void SetHandler(DynamicArray<string> to)

    {

        to.Add(StringDecoder2.GetString(1580664529));

        to.Add(StringDecoder2.GetString(1580670141));

        base.SetHandler(to);

    }
}
