/*
 * Resolves the binding held in dvsk by matching its two name strings against two fixed pairs. An
 * unmatched binding goes to vmd.fnaz and yields null.
 */
using System.Collections.Generic;

internal sealed class BindingResolver : okl
{
    protected override object ResolveBinding(
        sea a)
    {
        ydc binding = (ydc)dvsk;
        if (binding.gcjf().bhxx() == StringTable.aeqn(-566549335) && binding.gcjh().bhxx() == StringTable.aeqn(-566343407))
        {
            return a.eqne.fwzf(null);
        }

        if (binding.gcjf().bhxx() == StringTable.aeqn(-566272839) && binding.gcjh().bhxx() == StringTable.aeqn(-566564262))
        {
            // For the second pair the owner's dictionary is built only once. It is filled from
            // fwxm's pairs for the owner, registered back with fwxm and stored on the owner, so
            // later calls return the same object.
            bdr owner = (bdr)a.eqne.fwya().dvrl;
            ucx dictionary = owner.anwq();
            if (dictionary == null)
            {
                dictionary = a.eqne.fwyb().figh().cxbp().efva(0);
                foreach (KeyValuePair<ObjectReference, ObjectReference> keyValuePair in a.eqne.fwxm.__n78a19ef8556c68b39139c9de(owner))
                {
                    dictionary.ffjp(keyValuePair.Key, keyValuePair.Value);
                }

                a.eqne.fwxm.__n05c5155da5ae112561bbfbad(dictionary, owner);
                owner.anwr(dictionary);
            }

            return dictionary;
        }

        vmd.fnaz(null);
        return null;
    }
}
