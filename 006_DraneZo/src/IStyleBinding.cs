/*
 * Holds primary and secondary hyf values, an opacity and an enabled flag, a status, and
 * ConversionSource handlers. The handlers are set from a list or a single handler and removed one
 * at a time.
 */
using System.Collections.Generic;

internal interface IStyleBinding
{
    hyf GetPrimary();
    void SetPrimary(hyf value);
    hyf GetSecondary();
    void SetSecondary(hyf value);
    float GetOpacity();
    void SetOpacity(float opacity);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    void SetHandlers(List<ConversionSource> handlers);
    void SetHandlers(ConversionSource handler);
    zmy GetStatus();
    void RemoveHandler(ConversionSource handler);
}
