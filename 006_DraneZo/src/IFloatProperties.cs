/*
 * Mutable float geometry: width, height, left, top, right and bottom, a min and max value, and an
 * active flag, plus a read-only index and name. Scale takes a factor and returns an
 * IFloatProperties.
 */
using System;

internal interface IFloatProperties
{
    IFloatProperties Scale(float factor);

    int GetIndex();

    System.String GetName();

    float GetWidthValue();

    void SetWidthValue(float value);

    float GetHeightValue();

    void SetHeightValue(float value);

    float GetLeftValue();

    void SetLeftValue(float value);

    float GetTopValue();

    void SetTopValue(float value);

    float GetRightValue();

    void SetRightValue(float value);

    float GetBottomValue();

    void SetBottomValue(float value);

    float GetMinValue();

    void SetMinValue(float value);

    float GetMaxValue();

    void SetMaxValue(float value);

    bool GetIsActive();

    void SetIsActive(bool value);
}
