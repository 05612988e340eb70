/// <summary>
/// Settings with an applied flag that can be read and written, plus an Apply action.
/// </summary>
internal interface IFontSettings2 : ISettingsBase
    {
        void SetIsApplied(bool value);

        bool GetIsApplied();

        void Apply();
    }
