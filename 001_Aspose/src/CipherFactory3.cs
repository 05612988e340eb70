/*
 * Builds AlgorithmSpec transforms from a name or an ObjectIdentifier and runs them over byte
 * arrays. A static constructor fills two tables: identifierNames maps identifiers to canonical
 * names, and nameAliases maps alternative names to canonical names without regard to case, with
 * some canonical names reached from several keys. A request by name first goes through
 * LookupAlias, which checks the alias table and then tries the string as an identifier; if both
 * fail, the name is upper-cased and used as is. CreateTransform then compares the canonical name
 * against a fixed chain of checks and returns a new instance or null, and the public entry points
 * turn null into EncodeException. TransformBytesByName chains creation, Attach with the key,
 * ProcessBytes and DoFinal into a single call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static class CipherFactory3
{
    /// <summary>
    /// Lookups in this table ignore case, but CreateTransform compares its values with ordinal ==,
    /// so every stored value must match a canonical name exactly.
    /// </summary>
    private static readonly Dictionary<string, string> nameAliases;
    /// <summary>
    /// Lookups rely on ObjectIdentifier's equality and hash code, and several identifiers map to
    /// the same canonical name.
    /// </summary>
    private static readonly Dictionary<ObjectIdentifier, string> identifierNames;

    /// <summary>
    /// Entries are written through the indexer, so a repeated key replaces the earlier value
    /// instead of throwing. Identifier entries are interleaved with alias entries further down as
    /// well.
    /// </summary>
    static CipherFactory3()
    {
        nameAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        identifierNames = new Dictionary<ObjectIdentifier, string>();

        identifierNames[KeyDefinitions.SlotFourChildBaseOne] = StringTable.xjd(-301601092);
        identifierNames[KeyDefinitions.SlotFourChildBaseFour] = StringTable.xjd(-301601107);
        identifierNames[KeyDefinitions.SlotFourChildBaseTwo] = StringTable.xjd(-301601136);
        identifierNames[KeyDefinitions.SlotFourChildBaseThree] = StringTable.xjd(-301601152);

        identifierNames[ChartRecordKeys.ChartKey038] = StringTable.xjd(-301601136);
        identifierNames[duv.aoqp] = StringTable.xjd(-301601136);
        identifierNames[ChartRecordKeys.ChartKey039] = StringTable.xjd(-301601033);
        identifierNames[ChartRecordKeys.ChartKey040] = StringTable.xjd(-301601051);
        identifierNames[ChartRecordKeys.ChartKey041] = StringTable.xjd(-301601077);
        identifierNames[ChartRecordKeys.ChartKey042] = StringTable.xjd(-301601223);
        identifierNames[ChartRecordKeys.ChartKey043] = StringTable.xjd(-301601233);
        identifierNames[ChartRecordKeys.ChartKey044] = StringTable.xjd(-301601263);

        identifierNames[BinaryKeyProvider.bmnf] = StringTable.xjd(-301601157);
        identifierNames[BinaryKeyProvider.bmng] = StringTable.xjd(-301601169);
        identifierNames[BinaryKeyProvider.bmnh] = StringTable.xjd(-301601197);
        identifierNames[BinaryKeyProvider.bmni] = StringTable.xjd(-301601209);

        identifierNames[FontFormat.bybx] = StringTable.xjd(-301600853);
        identifierNames[FontFormat.byby] = StringTable.xjd(-301600874);

        nameAliases[StringTable.xjd(-301793036)] = StringTable.xjd(-301600783);
        nameAliases[StringTable.xjd(-301600788)] = StringTable.xjd(-301600803);
        nameAliases[StringTable.xjd(-301600829)] = StringTable.xjd(-301600961);
        nameAliases[StringTable.xjd(-301793109)] = StringTable.xjd(-301600984);
        identifierNames[ChartRecordKeys.ChartKey031] = StringTable.xjd(-301600984);

        nameAliases[StringTable.xjd(-301601000)] = StringTable.xjd(-301601010);
        nameAliases[StringTable.xjd(-301600911)] = StringTable.xjd(-301600923);
        nameAliases[StringTable.xjd(-301600952)] = StringTable.xjd(-301601607);
        nameAliases[StringTable.xjd(-301601617)] = StringTable.xjd(-301601652);
        nameAliases[StringTable.xjd(-301601562)] = StringTable.xjd(-301601652);
        nameAliases[StringTable.xjd(-301601737)] = StringTable.xjd(-301601652);
        nameAliases[StringTable.xjd(-301601789)] = StringTable.xjd(-301601679);
        nameAliases[StringTable.xjd(-301601692)] = StringTable.xjd(-301601357);
        nameAliases[StringTable.xjd(-301795289)] = StringTable.xjd(-301601387);
        nameAliases[StringTable.xjd(-301601285)] = StringTable.xjd(-301601297);
        nameAliases[StringTable.xjd(-301793114)] = StringTable.xjd(-301601328);
        nameAliases[StringTable.xjd(-301601342)] = StringTable.xjd(-301601486);
        nameAliases[StringTable.xjd(-301768082)] = StringTable.xjd(-301601497);
        nameAliases[StringTable.xjd(-301601518)] = StringTable.xjd(-301601533);
        nameAliases[StringTable.xjd(-301622222)] = StringTable.xjd(-301601423);
        nameAliases[StringTable.xjd(-301601428)] = StringTable.xjd(-301601443);
        nameAliases[StringTable.xjd(-301622020)] = StringTable.xjd(-301601469);
        nameAliases[StringTable.xjd(-301793526)] = StringTable.xjd(-301604176);
        nameAliases[StringTable.xjd(-301809141)] = StringTable.xjd(-301604176);
        nameAliases[StringTable.xjd(-301604190)] = StringTable.xjd(-301604196);
        nameAliases[StringTable.xjd(-301604222)] = StringTable.xjd(-301604107);

        identifierNames[CoreMembers.bzrx] = StringTable.xjd(-301604107);
    }

    /// <summary>
    /// Builds a new transform on every call. A null name throws ArgumentNullException, and an
    /// unknown name throws EncodeException before the key is touched. The whole of aesConst is fed
    /// in a single ProcessBytes call.
    /// </summary>
    public static byte[] TransformBytesByName(string str, CipherParameters key, byte[] aesConst)
    {
        AlgorithmSpec o = CreateTransformByName(str);
        o.Attach(key);
        o.ProcessBytes(aesConst, 0, aesConst.Length);
        return ReadTransformOutput(o);
    }

    /// <summary>
    /// The output buffer is exactly Length() bytes, read before DoFinal writes into it from offset
    /// 0.
    /// </summary>
    public static byte[] ReadTransformOutput(AlgorithmSpec o)
    {
        byte[] result = new byte[o.Length()];
        o.DoFinal(result, 0);
        return result;
    }

    /// <summary>
    /// Expects a transform the caller has already created and attached, and only feeds the data and
    /// finalises it.
    /// </summary>
    public static byte[] TransformBytes(AlgorithmSpec o, byte[] data)
    {
        o.ProcessBytes(data, 0, data.Length);
        return ReadTransformOutput(o);
    }

    /// <summary>
    /// Looks only in identifierNames and skips the alias table. Either an unknown identifier or a
    /// canonical name that CreateTransform cannot build ends in the same EncodeException.
    /// </summary>
    public static AlgorithmSpec CreateTransformById(ObjectIdentifier key)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301604129));
        }

        if (identifierNames.TryGetValue(key, out string str))
        {
            AlgorithmSpec transform = CreateTransform(str);
            if (transform != null)
            {
                return transform;
            }
        }

        throw new EncodeException(StringTable.xjd(-301604140));
    }

    public static AlgorithmSpec CreateTransformByName(string str)
    {
        if (str == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301604298));
        }

        // An alias hit supplies the canonical name as it is stored. On a miss, the upper-cased
        // input is used, so unlisted names match only if their upper-case form equals a canonical
        // name. The exception message quotes the original string.
        AlgorithmSpec transform = CreateTransform(LookupAlias(str) ?? str.ToUpperInvariant());
        if (transform != null)
        {
            return transform;
        }

        throw new EncodeException(StringTable.xjd(-301604317) + str + StringTable.xjd(-301628255));
    }

    /// <summary>
    /// Returns null instead of throwing when nothing matches and leaves the error to the callers.
    /// The two prefix checks run first: a string that passes the second one always becomes a
    /// StreamCodec and never reaches the equality chain. Every match constructs a new object.
    /// </summary>
    private static AlgorithmSpec CreateTransform(string str)
    {
        if (StringHelpers.StartsWithText(str, StringTable.xjd(-301604328)))
        {
            // The first seven characters are dropped, and matching continues on the rest of the
            // string.
            str = str.Substring(7);
        }

        if (StringHelpers.StartsWithText(str, StringTable.xjd(-301623900)))
        {
            string s;
            // Either of two longer prefixes drops five characters, and anything else drops four.
            // The remainder goes to BinaryHelper.kyx, and the StreamCodec is built from its
            // result.
            if (StringHelpers.StartsWithText(str, StringTable.xjd(-301623919)) || StringHelpers.StartsWithText(str, StringTable.xjd(-301623923)))
            {
                s = str.Substring(5);
            }
            else
            {
                s = str.Substring(4);
            }

            return new StreamCodec(BinaryHelper.kyx(s));
        }

        // These comparisons are ordinal and case-sensitive, and the first match wins.
        if (str == StringTable.xjd(-301604342))
        {
            return new qb(ConfigSource.thz());
        }
        if (str == StringTable.xjd(-301600783))
        {
            return new gjb(new jxf());
        }
        if (str == StringTable.xjd(-301600803))
        {
            return new CbcMacEngine(new jxf());
        }
        if (str == StringTable.xjd(-301600961))
        {
            return new gjb(new jxf(), 64);
        }
        if (str == StringTable.xjd(-301604348))
        {
            return new qb(new afe());
        }
        if (str == StringTable.xjd(-301600984))
        {
            return new gjb(new afe());
        }
        if (str == StringTable.xjd(-301601010))
        {
            return new CbcMacEngine(new afe());
        }
        if (str == StringTable.xjd(-301601607))
        {
            return new gjb(new afe(), 64);
        }
        if (str == StringTable.xjd(-301601652))
        {
            return new gjb(new afe(), 64, new BitPaddingScheme());
        }
        // Two canonical names lead to the same construction.
        if (str == StringTable.xjd(-301600923) || str == StringTable.xjd(-301601679))
        {
            return new gft(new jxf());
        }
        if (str == StringTable.xjd(-301601357))
        {
            return new gft(new jxf(), new BitPaddingScheme());
        }
        if (str == StringTable.xjd(-301601387))
        {
            return new gjb(new evg());
        }
        if (str == StringTable.xjd(-301601297))
        {
            return new CbcMacEngine(new evg());
        }
        if (str == StringTable.xjd(-301601328))
        {
            return new gjb(new gap());
        }
        if (str == StringTable.xjd(-301601486))
        {
            return new CbcMacEngine(new gap());
        }
        if (str == StringTable.xjd(-301601497))
        {
            return new gjb(new jfr());
        }
        if (str == StringTable.xjd(-301601533))
        {
            return new CbcMacEngine(new jfr());
        }
        if (str == StringTable.xjd(-301601423))
        {
            return new gjb(new KeyedBlockCipher());
        }
        if (str == StringTable.xjd(-301601443))
        {
            return new CbcMacEngine(new KeyedBlockCipher());
        }
        if (str == StringTable.xjd(-301601469))
        {
            return new jpr();
        }
        if (str == StringTable.xjd(-301604176))
        {
            return new hdo();
        }
        if (str == StringTable.xjd(-301604196))
        {
            return new jky();
        }

        return null;
    }

    /// <summary>
    /// Tries the alias table first. Failing that, when aush accepts the string as an
    /// ObjectIdentifier, it looks that identifier up in identifierNames. It returns null when both
    /// fail, which makes the caller fall back to the upper-cased input.
    /// </summary>
    private static string LookupAlias(string str)
    {
        if (nameAliases.TryGetValue(str, out string value))
        {
            return value;
        }

        if (ObjectIdentifier.aush(str, out ObjectIdentifier key) && identifierNames.TryGetValue(key, out string value2))
        {
            return value2;
        }

        return null;
    }
}
