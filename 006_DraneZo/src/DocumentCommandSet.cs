/*
 * Exposes DocumentModel operations as named commands. RegisterCommands declares seven names
 * through ewbt and the rest through ewbu, each with read-write or read-only flags. ExecuteCommand
 * unwraps the target to a DocumentModel and picks a branch by the hash of the command name. It
 * then checks the exact name, because different names can share a hash, and a name that fails
 * either check falls through to the base class. Handlers return their result through anhv, anhy or
 * anhq, or through anhr when the document has no value to give.
 */
using System;

internal sealed class DocumentCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(DocumentModel);

    /// <summary>
    /// Registration follows the order of the calls below. Two ewbu entries use CommandFlags.Read
    /// and all the others use ReadWrite.
    /// </summary>
    public override void RegisterCommands()
    {
        this.ewbt(NameHasher.wib(1354171549));
        this.ewbt(NameHasher.wib(1354171563));
        this.ewbt(NameHasher.wib(1354171579));
        this.ewbt(NameHasher.wib(1354171468));
        this.ewbt(NameHasher.wib(1354171472));
        this.ewbt(NameHasher.wib(1354171488));
        this.ewbt(NameHasher.wib(1354171509));
        this.ewbu(NameHasher.wib(1354171818), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354679630), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354589535), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353962780), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354400277), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354407073), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354588401), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353795232), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171416), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171432), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171452), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354308114), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353951486), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963459), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353952498), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171630), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963472), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963499), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963494), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963505), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354172353), CommandFlags.Read);
        this.ewbu(NameHasher.wib(1353937625), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171705), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963755), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354595140), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171637), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354361696), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354307599), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354307051), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354307056), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354171705), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354172373), CommandFlags.Read);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;

    protected override CommandArgument ExecuteCommand(string name, CommandArgument target, CommandArgument[] args)
    {
        // The cast assumes the target holds a DocumentModel; a value of any other type throws
        // InvalidCastException here.
        DocumentModel document = (DocumentModel)target.__n7138edb260a4a4816f75f98b();
        switch (HashLookup.eqgd(name))
        {
            case 3619270668u:
                if (!(name == NameHasher.wib(1354172386)))
                {
                    // break leaves the switch, so a hash match whose text differs reaches the base
                    // handler at the end.
                    break;
                }

                // NodeWriter.fdgf writes the document's root into a StringBuilder, and the text is
                // returned as a string. With no root, the command returns anhq() instead.
                RootNode root = document.babe();
                if (root != null)
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    NodeWriter.fdgf(root, builder);
                    return anhv(builder.ToString());
                }

                return anhq();
            case 158785839u:
                if (!(name == NameHasher.wib(1354171592)))
                {
                    break;
                }

                // Returns baaz() when it is set; when it is null the command returns anhr().
                if (document.baaz() != null)
                {
                    return anhv(document.baaz());
                }

                return anhr();
            case 1260003075u:
                if (!(name == NameHasher.wib(1354171611)))
                {
                    break;
                }

                // For a null argument value, the fdgn() bskr/bsks sequence runs with jav.ched(),
                // but only when baaz() is not null, and baba is not called.
                if (args[0].__n7138edb260a4a4816f75f98b() == null)
                {
                    if (document.baaz() != null)
                    {
                        document.fdgn().bsks(document.fdgn().bskr(jav.ched()));
                    }
                }
                else
                {
                    // For a non-null value, the same fdgn() sequence runs when amql(jav.ched()) is
                    // non-null. baba then receives the argument's text unless that text equals the
                    // constant below.
                    if (document.amql(jav.ched()) != null)
                    {
                        document.fdgn().bsks(document.fdgn().bskr(jav.ched()));
                    }

                    if (args[0].ToString() != NameHasher.wib(1353851472))
                    {
                        document.baba(args[0].ToString());
                    }
                }

                return anhq();
            case 1465882933u:
                if (!(name == NameHasher.wib(1354171834)))
                {
                    break;
                }

                // Uses the same result rule as the earlier getter: baaz() when set, otherwise
                // anhr().
                if (document.baaz() != null)
                {
                    return anhv(document.baaz());
                }

                return anhr();
            case 2607606781u:
                if (!(name == NameHasher.wib(1354172298)))
                {
                    break;
                }

                // Returns baay() through anhy, where the other getters use anhv.
                return anhy(document.baay());
            case 1004589009u:
                if (!(name == NameHasher.wib(1354171726)))
                {
                    break;
                }

                // Runs the same steps as the setter branch above, under a different command name.
                if (args[0].__n7138edb260a4a4816f75f98b() == null)
                {
                    if (document.baaz() != null)
                    {
                        document.fdgn().bsks(document.fdgn().bskr(jav.ched()));
                    }
                }
                else
                {
                    if (document.amql(jav.ched()) != null)
                    {
                        document.fdgn().bsks(document.fdgn().bskr(jav.ched()));
                    }

                    if (args[0].ToString() != NameHasher.wib(1353851472))
                    {
                        document.baba(args[0].ToString());
                    }
                }

                return anhq();
            case 961814366u:
                if (!(name == NameHasher.wib(1354171579)))
                {
                    break;
                }

                // Calls babb() and returns anhq(); the arguments are not read.
                document.babb();
                return anhq();
            case 3456946763u:
                if (!(name == NameHasher.wib(1354171549)))
                {
                    break;
                }

                // Needs at least one argument. With exactly one, babc gets a constant as its
                // second value; otherwise it gets args[1], and any further arguments are ignored.
                document.babc(args[0].ToString(), args.Length == 1 ? NameHasher.wib(1354326184) : args[1].ToString());
                return anhq();
        }

        // Names not handled here, including hash matches with different text, go to the base
        // implementation.
        return base.ExecuteCommand(name, target, args);
    }
}
