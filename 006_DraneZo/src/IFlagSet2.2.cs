/*
 * Three independent boolean flags, on, visible and locked, each with its own getter and setter.
 */
using System.Xml.Serialization;

internal interface IFlagSet2
{
    bool GetIsOn();

    void SetIsOn(bool value);

    bool GetIsVisible();

    void SetIsVisible(bool value);

    bool GetIsLocked();

    void SetIsLocked(bool value);
}
