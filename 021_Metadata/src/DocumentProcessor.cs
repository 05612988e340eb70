/// <summary>
/// Runs license validation on a file's contents or on an in-memory package and records the outcome
/// in a busy flag. ProcessFile reads the whole file into a BytePackage under one lock shared by
/// every instance, passes it to ProcessStream and disposes it afterwards. Execute and Process
/// validate directly and set the flag to true only if the check returns without throwing.
/// </summary>
internal sealed class DocumentProcessor {
    private bool busy;
    private static readonly object syncRoot = new object();
    public bool IsBusy() {
        return busy;
    }
    private void SetBusy(bool value) {
        busy = value;
    }
    public void ProcessFile(string path, AppInfoBase info) {
        lock (syncRoot) {
            using (BytePackage stream = ReadFile(path)) {
                ProcessStream(stream, info);
            }
        }
    }
    public void ProcessStream(BytePackage stream, AppInfoBase info) {
        LicenseChecker checker = new LicenseChecker();
        try {
            SetBusy(checker.TryValidate(stream, info));
        } catch {
            SetBusy(false);
        }
    }
    public void Execute() {
        LicenseChecker checker = new LicenseChecker();
        checker.CheckLicense();
        SetBusy(true);
    }
    public void Process(AppInfoBase info) {
        LicenseChecker checker = new LicenseChecker();
        checker.CheckLicense(info);
        SetBusy(true);
    }
    private BytePackage ReadFile(string path) {
        using (System.IO.FileStream file = System.IO.File.OpenRead(path)) {
            byte[] data = new byte[file.Length];
            file.Read(data, 0, data.Length);
            return new BytePackage(data);
        }
    }
}
