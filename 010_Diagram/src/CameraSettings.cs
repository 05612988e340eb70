/*
 * Holds a preset camera with a zoom, three rotation angles and a latitude. A byte of flags records
 * which values were assigned through their setters: 1 type, 2 zoom, 4 rotation X, 8 rotation Y, 16
 * rotation Z, 32 latitude. New instances use OrthographicFront and zoom 100000 with no flags set.
 * CopyFrom and MatchesSettings both cover all seven fields, flags included.
 */
using Aspose.Diagram;

internal sealed class CameraSettings
{
    internal PresetCameraType cameraType;

    internal int zoom;

    internal int rotationX;

    internal int rotationY;

    internal int rotationZ;

    internal int latitude;

    internal byte setFlags;

    internal CameraSettings()
    {
        cameraType = PresetCameraType.OrthographicFront;
        zoom = 100000;
    }

    internal void CopyFrom(CameraSettings other)
    {
        cameraType = other.cameraType;
        rotationX = other.rotationX;
        zoom = other.zoom;
        rotationY = other.rotationY;
        rotationZ = other.rotationZ;
        latitude = other.latitude;
        setFlags = other.setFlags;
    }

    internal bool MatchesSettings(CameraSettings other)
    {
        if (cameraType != other.cameraType)
        {
            return false;
        }

        if (rotationX != other.rotationX)
        {
            return false;
        }

        if (zoom != other.zoom)
        {
            return false;
        }

        if (rotationY != other.rotationY)
        {
            return false;
        }

        if (rotationZ != other.rotationZ)
        {
            return false;
        }

        if (latitude != other.latitude)
        {
            return false;
        }

        // Flags take part in equality, so two cameras with identical values still differ if one
        // had a value set through its setter and the other did not.
        if (setFlags != other.setFlags)
        {
            return false;
        }

        return true;
    }

    internal PresetCameraType GetCameraType()
    {
        return cameraType;
    }

    internal void SetCameraType(PresetCameraType cameraType)
    {
        this.cameraType = cameraType;
        MarkFlag(1);
    }

    internal void ResetRotation(PresetCameraType cameraType)
    {
        ClearFlags();
        // Only the rotations and latitude are zeroed, and every flag is cleared; camera type and
        // zoom keep their values.
        rotationY = (rotationZ = (latitude = (rotationX = 0)));
    }

    internal int GetZoom()
    {
        return zoom;
    }

    internal void SetZoom(int zoom)
    {
        this.zoom = zoom;
        MarkFlag(2);
    }

    internal int GetRotationX()
    {
        return rotationX;
    }

    internal void SetRotationX(int rotationX)
    {
        this.rotationX = rotationX;
        MarkFlag(4);
    }

    internal int GetRotationY()
    {
        return rotationY;
    }

    internal void SetRotationY(int rotationY)
    {
        this.rotationY = rotationY;
        MarkFlag(8);
    }

    internal int GetRotationZ()
    {
        return rotationZ;
    }

    internal void SetRotationZ(int rotationZ)
    {
        this.rotationZ = rotationZ;
        MarkFlag(16);
    }

    internal int GetLatitude()
    {
        return latitude;
    }

    internal void SetLatitude(int latitude)
    {
        this.latitude = latitude;
        MarkFlag(32);
    }

    internal bool HasFlag(int flag)
    {
        // True when any bit of flag is set, so a combined mask such as 6 tests for zoom or
        // rotation X.
        return (setFlags & flag) != 0;
    }

    internal void MarkFlag(int flag)
    {
        // Flags only accumulate and are removed solely by ClearFlags; every bit the setters use
        // fits in the byte.
        setFlags |= (byte)flag;
    }

    internal void ClearFlags()
    {
        setFlags = 0;
    }
}
