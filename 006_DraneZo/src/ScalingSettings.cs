/// <summary>
/// Holds scaling choices: a nullable reason, a nullable mode, a nullable spread-on-border flag and
/// a matrix array, all null until assigned. Each property only stores and returns its field, with
/// no validation, and Matrix hands back the same array reference it was given.
/// </summary>
internal sealed class ScalingSettings {
    private System.Nullable<DraneZo.Forms.ScalingReason> reason;
    private System.Nullable<DraneZo.Forms.ScalingMode> mode;
    private double[] matrix;
    private System.Nullable<bool> spreadOnBorder;
    public System.Nullable<DraneZo.Forms.ScalingReason> Reason {
        get {
            return reason;
        }
        set {
            reason = value;
        }
    }
    public System.Nullable<DraneZo.Forms.ScalingMode> Mode {
        get {
            return mode;
        }
        set {
            mode = value;
        }
    }
    public double[] Matrix {
        get {
            return matrix;
        }
        set {
            matrix = value;
        }
    }
    public System.Nullable<bool> SpreadOnBorder {
        get {
            return spreadOnBorder;
        }
        set {
            spreadOnBorder = value;
        }
    }
}
