/*
 * Registers a fixed set of fourteen handlers on a DocumentHandle under keys from StringTable5,
 * then links those keys to a series of target names through gzhn, returning 15 on every call. The
 * constructor's boolean is forwarded to the handlers for key2 through key12, and to nlm when it is
 * chosen. SetAltHandlers, called before Map, decides whether key1 gets an nlm handler or a
 * font-backed FontMetricsAdapter. Most targets are linked to one of three four-key groups
 * (key1–key4, key5–key8, key9–key12) using the same six-call pattern, and a few targets are linked
 * to a single key.
 */
using System.Drawing;

internal sealed class RegistrationHandler : IIntegerMapper
{
    /// <summary>
    /// Passed unchanged to each handler constructor that takes a flag. Map does not read it for any
    /// other purpose.
    /// </summary>
    private readonly bool handlerFlag;

    /// <summary>
    /// False by default, so key1 gets the FontMetricsAdapter unless SetAltHandlers(true) is called
    /// before Map.
    /// </summary>
    private bool useAltHandlers;

    public RegistrationHandler(bool handlerFlag)
    {
        this.handlerFlag = handlerFlag;
    }

    /// <summary>
    /// Only the field is set here, so this affects later Map calls only and never replaces a
    /// handler already registered on a handle.
    /// </summary>
    public void SetAltHandlers(bool value)
    {
        useAltHandlers = value;
    }

    /// <summary>
    /// Repeats the same registrations on every call for a given useAltHandlers state, so calling it
    /// twice on one handle makes every gzho and gzhn call again with the same arguments. All
    /// fourteen keys are registered before any gzhn call refers to them.
    /// </summary>
    public int Map(int code, DocumentHandle handle)
    {
        string key1 = StringTable5.Lookup(-843829260);
        string key2 = StringTable5.Lookup(-843829253);
        string key3 = StringTable5.Lookup(-843829374);
        string key4 = StringTable5.Lookup(-844762065);
        string key5 = StringTable5.Lookup(-843829367);
        string key6 = StringTable5.Lookup(-843829360);
        string key7 = StringTable5.Lookup(-843829337);
        string key8 = StringTable5.Lookup(-843829330);
        string key9 = StringTable5.Lookup(-843829323);
        string key10 = StringTable5.Lookup(-845088004);
        string key11 = StringTable5.Lookup(-843829316);
        string key12 = StringTable5.Lookup(-843831230);
        string key13 = StringTable5.Lookup(-843831224);
        string key14 = StringTable5.Lookup(-843831202);
        string fontName1 = StringTable5.Lookup(-844734844);
        string fontName2 = StringTable5.Lookup(-844953779);

        // Only the key1 handler depends on useAltHandlers; every registration and link below is
        // the same in both modes.
        if (useAltHandlers)
        {
            handle.gzho(key1, new nlm(handlerFlag));
        }
        else
        {
            // In this mode a new font of size 1 and regular style is created on each Map call and
            // wrapped together with the same name string, fontName1.
            handle.gzho(key1, new FontMetricsAdapter(FontFactory.GetDefault().CreateFont(fontName1, 1f, FontStyle.Regular), fontName1));
        }

        handle.gzho(key2, new umm(handlerFlag));
        handle.gzho(key3, new xwk(handlerFlag));
        handle.gzho(key4, new ecn(handlerFlag));
        handle.gzho(key5, new szy(handlerFlag));
        handle.gzho(key6, new hzb(handlerFlag));
        handle.gzho(key7, new qhk(handlerFlag));
        handle.gzho(key8, new vax(handlerFlag));
        handle.gzho(key9, new thd(handlerFlag));
        handle.gzho(key10, new ssr(handlerFlag));
        handle.gzho(key11, new eqd(handlerFlag));
        handle.gzho(key12, new cuz(handlerFlag));
        // kkw is the only handler constructed without handlerFlag.
        handle.gzho(key13, new kkw());
        // key14 is built the same way as key1's non-alternate handler but with fontName2, and
        // fontName2 is later also used as the target name in key14's only link.
        handle.gzho(key14, new FontMetricsAdapter(FontFactory.GetDefault().CreateFont(fontName2, 1f, FontStyle.Regular), fontName2));

        // Six calls per target, shown here for key5–key8: the first key gets one link with gncp
        // and gncn, and the second gets two, with gncq and gncr, each paired with gncn. The third
        // key gets one link with gncp and gncm, and the fourth gets two, with gncq and gncr, each
        // paired with gncm.
        string target1 = StringTable5.Lookup(-844701766);
        handle.gzhn(key5, target1, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key6, target1, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key6, target1, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key7, target1, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key8, target1, ConstantTable.gncq, ConstantTable.gncm);
        handle.gzhn(key8, target1, ConstantTable.gncr, ConstantTable.gncm);

        // target2, target3 and target7 use the key1–key4 group. target1, target4, target8,
        // target11 and target12 use key5–key8.
        string target2 = StringTable5.Lookup(-845001956);
        handle.gzhn(key1, target2, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key2, target2, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key2, target2, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key3, target2, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key4, target2, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key4, target2, ConstantTable.gncq, ConstantTable.gncm);

        string target3 = StringTable5.Lookup(-845047011);
        handle.gzhn(key1, target3, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key2, target3, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key2, target3, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key3, target3, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key4, target3, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key4, target3, ConstantTable.gncq, ConstantTable.gncm);

        string target4 = StringTable5.Lookup(-844901818);
        handle.gzhn(key5, target4, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key6, target4, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key6, target4, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key7, target4, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key8, target4, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key8, target4, ConstantTable.gncq, ConstantTable.gncm);

        // target5, target6 and target9 use the key9–key12 group, with the same six-call pattern.
        string target5 = StringTable5.Lookup(-845080934);
        handle.gzhn(key9, target5, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key10, target5, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key10, target5, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key11, target5, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key12, target5, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key12, target5, ConstantTable.gncq, ConstantTable.gncm);

        string target6 = StringTable5.Lookup(-845046849);
        handle.gzhn(key9, target6, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key10, target6, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key10, target6, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key11, target6, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key12, target6, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key12, target6, ConstantTable.gncq, ConstantTable.gncm);

        string target7 = StringTable5.Lookup(-844999423);
        handle.gzhn(key1, target7, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key2, target7, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key2, target7, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key3, target7, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key4, target7, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key4, target7, ConstantTable.gncq, ConstantTable.gncm);

        string target8 = StringTable5.Lookup(-845029078);
        handle.gzhn(key5, target8, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key6, target8, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key6, target8, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key7, target8, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key8, target8, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key8, target8, ConstantTable.gncq, ConstantTable.gncm);

        string target9 = StringTable5.Lookup(-844769507);
        handle.gzhn(key9, target9, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key10, target9, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key10, target9, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key11, target9, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key12, target9, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key12, target9, ConstantTable.gncq, ConstantTable.gncm);

        // key13, which holds the kkw handler, receives a single link with gncp and gncn rather
        // than a six-call group.
        handle.gzhn(key13, StringTable5.Lookup(-844715714), ConstantTable.gncp, ConstantTable.gncn);

        string target11 = StringTable5.Lookup(-844714213);
        handle.gzhn(key5, target11, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key6, target11, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key6, target11, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key7, target11, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key8, target11, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key8, target11, ConstantTable.gncq, ConstantTable.gncm);

        string target12 = StringTable5.Lookup(-843831196);
        handle.gzhn(key5, target12, ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key6, target12, ConstantTable.gncr, ConstantTable.gncn);
        handle.gzhn(key6, target12, ConstantTable.gncq, ConstantTable.gncn);
        handle.gzhn(key7, target12, ConstantTable.gncp, ConstantTable.gncm);
        handle.gzhn(key8, target12, ConstantTable.gncr, ConstantTable.gncm);
        handle.gzhn(key8, target12, ConstantTable.gncq, ConstantTable.gncm);

        // key9 gets one more link outside its group, again with gncp and gncn.
        handle.gzhn(key9, StringTable5.Lookup(-843831182), ConstantTable.gncp, ConstantTable.gncn);
        handle.gzhn(key14, fontName2, ConstantTable.gncp, ConstantTable.gncn);
        // The result is the constant 15, whatever the arguments or the useAltHandlers setting.
        return 15;
    }
}
