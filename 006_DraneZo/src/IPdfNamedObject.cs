/*
 * Sets the title from a SettingBase but reads it back as a String.
 */
using System;

interface IPdfNamedObject
{
    void SetTitle(SettingBase title);

    String GetTitle();
}
