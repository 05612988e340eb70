/*
 * Keeps a viewer's position, look-at point, up vector, field of view, aspect ratio, far plane and
 * roll behind plain getters and setters. BuildViewMatrix and GetViewDirection read these fields at
 * call time, so changes made through any setter, SetCamera or SetCameraValues show up on the next
 * call.
 */
using System;

internal sealed class Camera
{
    double roll;
    SpacePoint origin = SpacePoint.bpsv;
    SpacePoint target = SpacePoint.bpsv;
    SpacePoint up = new SpacePoint(0d, 1d, 0d);
    /// <summary>
    /// 0.7853981633974483 is π/4.
    /// </summary>
    double fieldOfView = 0.7853981633974483;
    double aspectRatio = 1;
    double farPlane = 100;

    public Camera()
    {
    }

    public SpacePoint GetOrigin()
    { return origin; }

    public void SetOrigin(SpacePoint c)
    { origin = c; }

    public SpacePoint GetTarget()
    { return target; }

    public void SetTarget(SpacePoint c)
    { target = c; }

    public SpacePoint GetUp()
    { return up; }

    public void SetUp(SpacePoint c)
    { up = c; }

    /// <summary>
    /// This is the same z axis that BuildViewMatrix builds from the current origin and target.
    /// </summary>
    public SpacePoint GetViewDirection()
    { return (target - origin).bpsx(); }

    public double GetFieldOfView()
    { return fieldOfView; }

    public void SetFieldOfView(double c)
    { fieldOfView = c; }

    public double GetAspectRatio()
    { return aspectRatio; }

    public void SetAspectRatio(double c)
    { aspectRatio = c; }

    public double GetFarPlane()
    { return farPlane; }

    public void SetFarPlane(double c)
    { farPlane = c; }

    public double GetRoll()
    { return roll; }

    public void SetRoll(double c)
    { roll = c; }

    /// <summary>
    /// The axes are built in a fixed order: z from the origin-to-target vector, x from bpsw(up, z),
    /// and y from bpsw(z, x), so each axis depends on the ones before it. The x, y and z components
    /// of the axes fill the first three rows column by column. The last row holds the negated
    /// static bpsx of each axis with the origin, ending in 1.
    /// </summary>
    public Matrix4 BuildViewMatrix()
    {
        SpacePoint direction = target - origin;
        SpacePoint zAxis = direction.bpsx();
        direction = SpacePoint.bpsw(up, zAxis);
        SpacePoint xAxis = direction.bpsx();
        SpacePoint yAxis = SpacePoint.bpsw(zAxis, xAxis);
        // Roll is not applied to this matrix; the z-axis entry is used as is.
        return new Matrix4(xAxis.bpss, yAxis.bpss, zAxis.bpss, 0, xAxis.bpst, yAxis.bpst, zAxis.bpst, 0, xAxis.bpsu, yAxis.bpsu, zAxis.bpsu, 0, -SpacePoint.bpsx(xAxis, origin),
            -SpacePoint.bpsx(yAxis, origin), -SpacePoint.bpsx(zAxis, origin), 1);
    }

    public Matrix4 GetScaleMatrix()
    { return new Matrix4(3, 0, 0, 0, 0, 3, 0, 0, 0, 0, 1, 1, 0, 0, -1, 0); }

    public void SetCamera(SpacePoint c, SpacePoint e, SpacePoint g)
    {
        SetOrigin(c);
        SetTarget(e);
        SetUp(g);
    }

    public void SetCameraValues(double c, double e, double g)
    {
        SetFieldOfView(c);
        SetAspectRatio(e);
        SetFarPlane(g);
    }


}
