/*
 * Exposes bqq documents to scripts. RegisterMembers declares seven methods through ecpm and a list
 * of properties through ecpn, most ReadWrite and two Read. __n537e8eda76dcac68c6d434ab then maps a
 * called name to a document operation. Each branch unwraps the target to bqq, calls into the
 * document, and wraps the outcome with one of the fay* helpers. Several operations answer to
 * either of two table names. Names not handled here fall through to the base dispatcher.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed partial class DocumentBinding : BindingBase
{
    /// <summary>
    /// Cached once per type so ReflectedType can return it without another typeof lookup.
    /// </summary>
    static DocumentBinding()
    {
        documentType = typeof(bqq);
    }

    public override void RegisterMembers()
    {
        // The ecpm method entries come first and the ecpn property entries follow. Each ecpn call
        // carries an access kind, and only two of them below are Read.
        this.ecpm(StringTable.aavq(244289842));
        this.ecpm(StringTable.aavq(244289996));
        this.ecpm(StringTable.aavq(244290012));
        this.ecpm(StringTable.aavq(244290029));
        this.ecpm(StringTable.aavq(244290033));
        this.ecpm(StringTable.aavq(244289921));
        this.ecpm(StringTable.aavq(244289962));
        this.ecpn(StringTable.aavq(244289743), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243789336), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243475176), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244010722), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243477102), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243477498), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243478320), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243755061), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244289977), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244290121), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244290141), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243313838), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244019893), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244010901), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244021065), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244289795), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244010918), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244010941), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244009032), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244009031), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244290150), ComponentKind.Read);
        this.ecpn(StringTable.aavq(244044165), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244289886), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244007613), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243479832), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243639394), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244007587), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244289834), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243291128), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243311259), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243314023), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(243313928), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244289886), ComponentKind.ReadWrite);
        this.ecpn(StringTable.aavq(244290058), ComponentKind.Read);
    }

    protected override Type __nabbe45c18e3237e27db31899()
    {
        return ScriptObjectBinder.dpps;
    }

    public override Type ReflectedType()
    {
        return documentType;
    }

    protected override ActionResult __n537e8eda76dcac68c6d434ab(string name, ActionResult target, ActionResult[] args)
    {
        // The cast assumes the target wraps a bqq; any other payload throws InvalidCastException
        // before a name is checked.
        bqq document = (bqq)target.__n6df555fa5e3485250b7e5c0d();
        // Getter pair: returns amya() through fayg when it is non-null, otherwise the result of
        // fayc.
        if (name == StringTable.aavq(244289759) || name == StringTable.aavq(244289897))
        {
            if (document.amya() != null)
            {
                return fayg(document.amya());
            }
            return fayc();
        }
        if (name == StringTable.aavq(244289763) || name == StringTable.aavq(244289916))
        {
            // If the first argument is null, etwk().duxm(etwk().duxl(jyy.cksb())) runs only when
            // amya() is non-null. If it is not null, the same call runs when addv(jyy.cksb()) is
            // non-null, and then the argument's text is passed to amyb. With no arguments, reading
            // args[0] throws.
            if (args[0].__n6df555fa5e3485250b7e5c0d() == null)
            {
                if (document.amya() != null)
                {
                    document.etwk().duxm(document.etwk().duxl(jyy.cksb()));
                }
            }
            else
            {
                if (document.addv(jyy.cksb()) != null)
                {
                    document.etwk().duxm(document.etwk().duxl(jyy.cksb()));
                }
                // Text equal to this table string is not passed to amyb, so the value stays as the
                // preceding step left it.
                if (args[0].ToString() != StringTable.aavq(244119811))
                {
                    document.amyb(args[0].ToString());
                }
            }
            return fayb();
        }
        if (name == StringTable.aavq(244290055))
        {
            // amyf may return null, and in that case the branch returns fayb instead of text.
            ColorDescriptor descriptor = document.amyf();
            if (descriptor != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // slj.etwc writes the descriptor, cast to Element2, into the builder, and the
                // accumulated text is returned through fayg.
                slj.etwc((Element2)descriptor, stringBuilder);
                return fayg(stringBuilder.ToString());
            }
            return fayb();
        }
        if (name == StringTable.aavq(244290012))
        {
            document.amyc();
            return fayb();
        }
        if (name == StringTable.aavq(244289842))
        {
            // With exactly one argument, the second parameter is a fixed table string. With two or
            // more, args[1] is used and any further arguments are ignored. With zero arguments,
            // reading args[0] throws.
            document.amyd(args[0].ToString(), (args.Length == 1) ? StringTable.aavq(243325562) : args[1].ToString());
            return fayb();
        }
        if (name == StringTable.aavq(244290095))
        {
            // Returns amxz() wrapped by fayj.
            return fayj(document.amxz());
        }
        // Any name not matched above is left to the base class dispatcher.
        return base.__n537e8eda76dcac68c6d434ab(name, target, args);
    }
}
