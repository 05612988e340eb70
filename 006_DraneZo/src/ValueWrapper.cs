/// <summary>
/// Change event that stores its target in cwza and looks up its label by string-table id.
/// </summary>
internal sealed class ValueWrapper : ChangeEvent
{
public override void Refresh() {
    cwze(this);
    this.cwza = this.cwza;
}

public override string GetLabel() {
    return StringTable2.GetString2(2122317030);
}

public override void SetTarget(pvu target) {
    this.cwza = target;
}
}
