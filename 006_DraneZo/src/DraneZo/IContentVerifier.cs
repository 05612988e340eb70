/*
 * Contract with three checks over a byte array, one of them also taking a name; each returns
 * success and hands back an ITextStyle2 through an out parameter.
 */
namespace DraneZo
{
    internal interface IContentVerifier
    {
        bool Verify(byte[] data, out ITextStyle2 result);

        bool Verify(byte[] data, string name, out ITextStyle2 result);

        bool VerifyContent(byte[] data, out ITextStyle2 result);
    }
}
