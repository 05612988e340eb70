/*
 * Converts a text value into a BinaryObject whose type is chosen by comparing the identifier
 * against ConfigDefaults constants, enforcing lengths where some identifiers need it.
 */
namespace Aspose.Cells
{
	using System;
	using System.IO;

    internal sealed class TokenParser : TokenParser3
    {
        public override BinaryObject ParseText(ObjectIdentifier formula, string address)
        {
            BinaryObject result;
            // Text starting with '#' is parsed by SliceToken from its second character; an
            // IOException there is rethrown as a plain Exception naming the identifier through
            // ausi().
            if (address.Length != 0 && address[0] == '#')
            {
                try
                {
                    result = this.SliceToken(address, 1);
                }
                catch (IOException)
                {
                    throw new Exception(StringTable.xjd(-301743386) + formula.ausi());
                }
            }
            else
            {
                // A leading backslash is dropped before the identifier checks, so "\#x" yields the
                // text "#x" instead of going to SliceToken.
                if (address.Length != 0 && address[0] == '\\')
                {
                    address = address.Substring(1);
                }
                if (formula.IsSameAs(ConfigDefaults.bscv) || formula.IsSameAs(ConfigDefaults.bscz))
                {
                    return new GroupInfo(address);
                }
                if (formula.IsSameAs(ConfigDefaults.bsck))
                {
                    return new ArgsContext(address);
                }
                if (formula.IsSameAs(ConfigDefaults.bsbq) || formula.IsSameAs(ConfigDefaults.bsdb))
                {
                    // These identifiers need exactly two characters; any other length throws
                    // ArgumentException.
                    if (address.Length != 2)
                    {
                        throw new ArgumentException(string.Format(StringTable.xjd(-301743420), formula, address.Length, address));
                    }
                    return new BinaryValue(address);
                }
                else
                {
                    if (formula.IsSameAs(ConfigDefaults.bsbw) || formula.IsSameAs(ConfigDefaults.bsch) || formula.IsSameAs(ConfigDefaults.bscs))
                    {
                        return new BinaryValue(address);
                    }
                    // bsbu values are capped at 64 characters; any identifier not matched above
                    // becomes a ByteString.
                    if (formula.IsSameAs(ConfigDefaults.bsbu) && address.Length > 64)
                    {
                        throw new ArgumentException(string.Format(StringTable.xjd(-301743521), address.Length, address));
                    }
                    return new ByteString(address);
                }
            }
            return result;
        }
    }
}
