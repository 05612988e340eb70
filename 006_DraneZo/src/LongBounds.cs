/// <summary>
/// Holds four long values that only the constructor sets; it resets the struct to default before
/// calling the private setters, and afterwards the values can only be read through the getters. The
/// code enforces no relation among the four values.
/// </summary>
internal struct LongBounds {

    private long primary;
    private long secondary;
    private long tertiary;
    private long quaternary;

    public LongBounds(long primary, long secondary, long tertiary, long quaternary) {
        this = default(LongBounds);
        this.SetPrimary(primary);
        this.SetSecondary(secondary);
        this.SetTertiary(tertiary);
        this.SetQuaternary(quaternary);
    }
    internal long GetPrimary(){
        return this.primary;
    }
    private void SetPrimary(long value){
        this.primary = value;
    }
    internal long GetSecondary(){
        return this.secondary;
    }
    private void SetSecondary(long value){
        this.secondary = value;
    }
    internal long GetTertiary(){
        return this.tertiary;
    }
    private void SetTertiary(long value){
        this.tertiary = value;
    }
    internal long GetQuaternary(){
        return this.quaternary;
    }
    private void SetQuaternary(long value){
        this.quaternary = value;
    }
}
