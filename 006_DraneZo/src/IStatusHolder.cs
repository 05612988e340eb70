/// <summary>
/// Fill style, status info, and a boolean status with a getter and a setter.
/// </summary>
internal interface IStatusHolder {
    FillStyle GetFillStyle();
    StatusInfo GetStatusInfo();
    bool GetStatus();
    void SetStatus(bool status);
}
