/*
 * Returns false when the context's first object is null. Otherwise it returns true only when that
 * object's collection contains one of two decoded strings and the code reached through the
 * context's second object equals the number paired with that string. Each step of that chain is
 * null-checked before use.
 */
using System.Linq;

internal sealed class ReferenceValidator : LocalizationBase
{
    public override bool __n4fa4a48dc6e0f826bbea2e70()
    {
        if (Context.__n5c62e47334614764bac0b47c() == null)
        {
            return false;
        }

        if (Context.__n5c62e47334614764bac0b47c().__nc06104b4d979c3dfe87074fa().Contains(StringDecoder2.GetString(1581142401))
            && Context.__nd86d8eada2174952ac675c12() != null
            && Context.__nd86d8eada2174952ac675c12().__ncc3b25c77735140992b6c266() != null
            && Context.__nd86d8eada2174952ac675c12().__ncc3b25c77735140992b6c266().__n4f75e3a1f49340b3f262d0dc()
            .__na73b4bbc4fe4f8e12e7ab26c() == 25154)
        {
            return true;
        }

        // This check is also reached when the first string is present but the code is not 25154.
        if (Context.__n5c62e47334614764bac0b47c().__nc06104b4d979c3dfe87074fa()
            .Contains(StringDecoder2.GetString(1581142443)))
        {
            return Context.__nd86d8eada2174952ac675c12() != null
                   && Context.__nd86d8eada2174952ac675c12().__ncc3b25c77735140992b6c266() != null
                   && Context.__nd86d8eada2174952ac675c12().__ncc3b25c77735140992b6c266().__n4f75e3a1f49340b3f262d0dc()
                   .__na73b4bbc4fe4f8e12e7ab26c() == 28028;
        }

        return false;
    }
}
