/*
 * Parses a host string into an address or a domain key, reporting each problem through Send and
 * returning an empty Maybe on failure.
 */
using System.Collections.Generic;

internal sealed class ExpressionResolver2 : RequestSenderBase2
{
    internal Maybe<IResourceProvider6> ParseOrLookup(string word, bool decryptString)
    {
        // A bracketed host is parsed as IPv6 without its brackets, so "[::1]" passes "::1"; a
        // missing closing bracket fails instead.
        if (!string.IsNullOrEmpty(word) && word[0] == '[')
        {
            if (word[word.Length - 1] != ']')
            {
                Send(StringDecoder2.GetString(1580255162));
                return new Maybe<IResourceProvider6>();
            }
            return new Ipv6AddressParser().ParseAddress(word.Substring(1, word.Length - 2));
        }
        // Without the flag the word goes to the literal parser with no percent-decoding or domain
        // mapping.
        if (!decryptString)
        {
            return new LiteralParser().ParseLiteral(word);
        }
        // Percent-decodes the UTF-8 bytes of the word and turns them back into text before the
        // domain-to-ASCII mapping.
        string text = EncodingLookup.Utf8NoBomEncoding().GetString(UriEscaper.PercentDecode(new List<byte>(EncodingLookup.Utf8NoBomEncoding().GetBytes(word))).ToArray());
        Maybe<string> val = new DomainNameMapper(GetConnection()).ToAscii(text);
        if (!val.IsPresent())
        {
            Send(StringDecoder2.GetString(1580254825));
            return new Maybe<IResourceProvider6>();
        }
        string value = val.GetValue();
        for (int i = 0; i < value.Length; i++)
        {
            if (CharClass.IsForbiddenHostCharacter(value[i]))
            {
                Send(StringDecoder2.GetString(1580255162));
                return new Maybe<IResourceProvider6>();
            }
        }
        Maybe<IResourceProvider6> maybe = new IpAddressParser(GetConnection()).ParseAddress(val.GetValue());
        // A failed parse or an IPv4 result is returned as is; any other address result is replaced
        // by a domain key built from the ASCII text.
        if (!maybe.IsPresent() || maybe.GetValue().GetReader() == ErrorCategory.IPv4)
        {
            return maybe;
        }
        return new Maybe<IResourceProvider6>(new TypedKey(val.GetValue(), ErrorCategory.Domain));
    }
}
