/// <summary>
/// Resolves its first argument to a name, gets that name's index from rgl.enfy and returns the
/// matching entry of context.anjc(); a null name or a negative index throws opb.
/// </summary>
sealed class LookupFunction : xfz {
    public override int __n4c68efa220079bdbe5433618() {
        return 1;
    }
    public override bool __n4998f1116f320edeeec5cc9d() {
        return true;
    }
    public override ntd Evaluate(ntd[] args, aek context) {
        var name = args[0].__n4104df581d635b02bdd5d5ab();
        if (name == null)
            throw new opb(StringTable.bcuv(517185318));
        var index = rgl.enfy(name);
        if (index < 0)
            throw new opb(StringTable.bcuv(517185300) + name);
        return context.anjc().dbao(index);
    }
}
