internal sealed class ResultSender : BaseTask
{
    protected override void Execute()
    {
        ResponseModel response = goeh() as ResponseModel;
        // Checked in order: ccic sends ccia raw, storage-native mode formats ccib, otherwise ccib
        // goes as plain text.
        if (response.ccic())
        {
            goei().axiu().gurz(response.ccia());
            return;
        }
        StatusCode status;
        if (goei().axjl(RequestFlag.AttrStorageMode, out status) && status == StatusCode.StorageNative)
        {
            goei().axiu().gurz(Formatter2.fwdm(response.ccib()));
            return;
        }
        goei().axiu().gurm(response.ccib());
    }
}
