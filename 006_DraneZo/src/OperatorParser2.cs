/// <summary>
/// Turns a single-character operator token into a LengthValue3 carrying the token's text and a type
/// code: '?' gives 35, ',' 28, '-' 29 and '.' 30. Any other character throws the error from
/// ParseErrors.fapd.
/// </summary>
internal abstract class OperatorParser2 : ErrorFactory
{
    public override CssValue ParseOperator(Token4 p, ParseContext context)
    {
        short num = p.__n8122039cc8f56f8135d1af73();
        switch (num)
        {
            case 63: //'?'
                return new LengthValue3(p.__n46fe45048aebd2d79526922d(), 35);
            case 44://','
                return new LengthValue3(p.__n46fe45048aebd2d79526922d(), 28);
            case 45://'-':
                return new LengthValue3(p.__n46fe45048aebd2d79526922d(), 29);
            case 46://'.':
                return new LengthValue3(p.__n46fe45048aebd2d79526922d(), 30);
        }
        throw ParseErrors.fapd(p.__n8122039cc8f56f8135d1af73());
    }
}
