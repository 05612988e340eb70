/// <summary>
/// Sends a fixed command sequence through objects from gwgc, starting with 67 when enabled or 70
/// when not, followed by constant values in a set order.
/// </summary>
internal sealed class CommandSequencer : abbz {
    public void ConfigureDevice(bool enabled) {
        ypl writer = gwgc();
        int mode;
        if (enabled) {
            mode = 67;
        }
        else {
            mode = 70;
        }

        writer.giau(mode);

        gwgc().giau(87);

        gwgc().giau(83);

        gwgc().giau(11);

        gwgc().giax(0);

        gwgc().gibj(0, 20000, 0, 12000);

        gwgc().giau(0);

        gwgc().giau(24);

        gwgc().giaw(1);
    }
}
