/*
 * Splits the stored string on spaces and pushes the pieces onto a stack, so tokens are handled
 * from last to first. Each token goes to the first recognizer that accepts it, in the order font
 * name, image resource, marked setting, resource reference, dimension. The matching object is
 * built, runs its own processing method, and is added to the target's dviv under a decoded key.
 * Tokens that no recognizer accepts are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
internal sealed class TokenDispatcher : ModelBase
{
    public TokenDispatcher(string value, ReportElement element)
    {
        eqwd = value;
        target = element;
        isActive = false;
    }
    /// <summary>
    /// This does nothing; the target element comes only from the constructor.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void __nb8defe3c7382b964bf469f5e()
    {
        string token = null;
        Stack stack = new Stack();
        foreach (string item in UtilityHelpers.SplitWithDelimiters(eqwd, new char[1] { ' ' }))
        {
            stack.Push(item);
        }
        while (stack.Count > 0)
        {
            token = stack.Pop() as string;
            if (FontFileSource.IsRecognizedFontName(token))
            {
                FontFileSource fontSource = new FontFileSource(token, target);
                fontSource.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580725482), fontSource);
            }
            else if (ImageResource2.ResourceExists(token, target.Context.fmyq))
            {
                ImageResource2 imageResource = new ImageResource2(token, target);
                imageResource.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580725491), imageResource);
            }
            else if (ResolvedSetting.IsMarked(token))
            {
                ResolvedSetting setting = new ResolvedSetting(token, target);
                setting.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580680324), setting);
            }
            else if (ResourceReference2.IsMatch(token))
            {
                ResourceReference2 reference = new ResourceReference2(token, target);
                reference.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580680364), reference);
            }
            else if (DimensionSpec.ValidateSpec(token))
            {
                DimensionSpec dimension = new DimensionSpec(token, target);
                dimension.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580680368), dimension);
            }
        }
    }
}
