/// <summary>
/// Tests tokens against four fixed groups of strings: terminal, special, reserved and known.
/// IsStopToken is their union. ResolveAlias follows an alias chain until it reaches a stop token, a
/// missing entry or a self-mapping. IsCompatible decides, based on the first token's group, which
/// second tokens may pair with it.
/// </summary>
internal static class TokenPredicates {
    public static bool IsTerminalToken(string token) {
        return token == StringDecoder2.GetString(1580460022) || token == StringDecoder2.GetString(1580926086) || token == StringDecoder2.GetString(1580926107) || token == StringDecoder2.GetString(1580926125) || token == StringDecoder2.GetString(1580727711) || token == StringDecoder2.GetString(1580926118) || token == StringDecoder2.GetString(1580717067) || token == StringDecoder2.GetString(1580926129) || token == StringDecoder2.GetString(1581090530) || token == StringDecoder2.GetString(1581150650) || token == StringDecoder2.GetString(1581101933) || token == StringDecoder2.GetString(1580571656);
    }

    public static bool IsSpecialToken(string token) {
        return token == StringDecoder2.GetString(1580565810) || token == StringDecoder2.GetString(1580449337) || token == StringDecoder2.GetString(1580443375) || token == StringDecoder2.GetString(1580393621) || token == StringDecoder2.GetString(1580393644) || token == StringDecoder2.GetString(1580393639) || token == StringDecoder2.GetString(1580393662) || token == StringDecoder2.GetString(1580727666) || token == StringDecoder2.GetString(1580565978) || token == StringDecoder2.GetString(1580442428) || token == StringDecoder2.GetString(1581092664) || token == StringDecoder2.GetString(1581092658) || token == StringDecoder2.GetString(1580727752) || token == StringDecoder2.GetString(1580449318) || token == StringDecoder2.GetString(1580449327) || token == StringDecoder2.GetString(1580449300) || token == StringDecoder2.GetString(1581144349) || token == StringDecoder2.GetString(1581144329) || token == StringDecoder2.GetString(1581144337);
    }

    public static bool IsReservedToken(string token) {
        return token == StringDecoder2.GetString(1580727584) || token == StringDecoder2.GetString(1580678151) || token == StringDecoder2.GetString(1581166424) || token == StringDecoder2.GetString(1581116649) || token == StringDecoder2.GetString(1581092762) || token == StringDecoder2.GetString(1580487005) || token == StringDecoder2.GetString(1580727573) || token == StringDecoder2.GetString(1581216303) || token == StringDecoder2.GetString(1580926795) || token == StringDecoder2.GetString(1580926812) || token == StringDecoder2.GetString(1581196711) || token == StringDecoder2.GetString(1580926807) || token == StringDecoder2.GetString(1580926830) || token == StringDecoder2.GetString(1580926844) || token == StringDecoder2.GetString(1581218468);
    }

    public static bool IsKnownToken(string token) {
        return token == StringDecoder2.GetString(1581089725) || token == StringDecoder2.GetString(1581089712) || token == StringDecoder2.GetString(1581228805);
    }

    /// <summary>
    /// A token is a stop token if it belongs to any of the four groups, checked in order: terminal,
    /// special, reserved, known.
    /// </summary>
    public static bool IsStopToken(string token) {
        return IsTerminalToken(token) || IsSpecialToken(token) || IsReservedToken(token) || IsKnownToken(token);
    }

    /// <summary>
    /// Starting from token, each non-stop key is replaced by its alias. With a→b and b→T, where T
    /// is a stop token, the result is T. An alias missing from the dictionary makes the next key
    /// null, which ends the loop and returns null. An entry that maps a key to itself returns that
    /// key. A token that is already a stop token is returned unchanged.
    /// </summary>
    public static string ResolveAlias(string token, DefaultValueDictionary<string, string> aliases) {
        string key = token, val = null;
        while (key != null && !IsStopToken(key)) {
            if (!aliases.ContainsKey(key) && IsStopToken(key))
                break;
            val = aliases.ContainsKey(key) ? aliases[key] : null;
            if (val == key)
                return key;
            key = val;
        }
        return key;
    }

    /// <summary>
    /// Five special tokens return true immediately, whatever the other token is. Two others set
    /// result to true and still go through the general rules below. If either token is not a stop
    /// token, the result is false. A terminal first token is compatible with any stop token. A
    /// special or reserved first token rejects a terminal second token. A known first token accepts
    /// only known tokens, plus one specific terminal token that re-enables the result.
    /// </summary>
    public static bool IsCompatible(string token, string other) {
        bool result = true;
        if (token == StringDecoder2.GetString(1580565978) || token == StringDecoder2.GetString(1580442428)) {
            result = true;
        } else if (token == StringDecoder2.GetString(1580727752) || token == StringDecoder2.GetString(1581144349) || token == StringDecoder2.GetString(1581144329) ||
                   token == StringDecoder2.GetString(1581144337) || token == StringDecoder2.GetString(1580449318)) {
            return result;
        }

        if (!IsStopToken(token) || !IsStopToken(other)) {
            result = false;
        } else if (!IsTerminalToken(token)) {
            if (IsSpecialToken(token)) {
                if (IsTerminalToken(other)) {
                    result = false;
                }
            } else if (IsReservedToken(token)) {
                if (IsTerminalToken(other)) {
                    result = false;
                }
            } else if (IsKnownToken(token)) {
                if (!IsKnownToken(other)) {
                    result = false;
                }

                // This check comes after the known-token test, so this one terminal token is
                // accepted even though it is not a known token.
                if (other == StringDecoder2.GetString(1580717067)) {
                    result = true;
                }
            }
        }

        return result;
    }
}
