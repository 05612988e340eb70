/*
 * Reads and writes the milestone settings of one Shape, stored as named User cells and Prop
 * entries on that shape. Every property goes through the private helpers at the end, which look
 * entries up by name and, on set, create any that are missing. On an untouched shape the getters
 * return defaults such as -1, DateTime.MinValue, false or null. The date is kept in both a User
 * and a Prop called Milestone_Date, and the Date_Format value is copied into that Prop's format
 * when the Prop exists.
 */
using System;

#pragma warning disable 1591, 0618
namespace Aspose.Diagram
{
    public class MilestoneProperties
    {
        public MilestoneProperties(Shape shape)
        {
            // A null shape goes to DiagramErrors.ThrowDiagramError before the field is set, since
            // every member below dereferences shape.
            if (shape == null)
            {
                DiagramErrors.ThrowDiagramError("无效的对象！");
            }
            this.shape = shape;
        }

        private Shape shape;
        /// <summary>
        /// Order matters: the Type property uses a name's index here as its integer value, so Date
        /// is 1 and Checkbox is 8.
        /// </summary>
        internal static readonly string[] TypeNames = new string[] { "None", "Date", "Label", "RichText", "Progress", "MectMileQty", "MissMileQty", "Deadline" ,"Checkbox"};

        public DateTime MilestoneDate
        {
            get
            {
                string dateValue = this.GetUserValue("Milestone_Date");
                // A missing user gives DateTime.MinValue; a value that is present but cannot be
                // parsed becomes serial 0 through ParseDoubleOrZero.
                if (dateValue != null)
                {
                    return TimeLineProperties.FromSerialDate(ValueFormatter.ParseDoubleOrZero(dateValue), false);
                }
                return DateTime.MinValue;
            }
            set
            {
                double serial = TimeLineProperties.ToSerialDate(value, false);
                // A date whose serial value is negative is ignored, leaving both the user cell and
                // the prop unchanged.
                if (serial < 0)
                {
                    return;
                }
                string dateString = TimeLineProperties.GetDoubleStringFromDateTime(value);

                User user = this.GetUser("Milestone_Date");
                if (user == null)
                {
                    user = this.AddUser("Milestone_Date");
                    user.Value.Ufev.Unit = MeasureConst.DATE;
                }
                user.Value.Val = dateString;

                // The same date string also goes to the Milestone_Date prop, created if absent,
                // typed as DateTime, with its value formula set to Inh.
                Prop prop = this.GetProp("Milestone_Date");
                if (prop == null)
                {
                    prop = new Prop(this.shape.afny());
                    prop.Name = "Milestone_Date";
                    this.shape.Props.Add(prop);
                }
                prop.Value.Val = dateString;
                prop.Type.Value = TypePropValue.DateTime;
                prop.Value.Ufev.F = "Inh";

                // An existing Date_Format is copied; without one, the prop keeps the format it
                // already had.
                string format = this.GetUserValue("Date_Format");
                if (format != null)
                {
                    prop.Format.Value = format;
                }
            }
        }

        public bool IsAutoUpdate
        {
            get
            {
                string autoUpdate = this.GetUserValue("Auto_Update");
                // Only the exact, case-sensitive text True counts as enabled; a missing user reads
                // as false.
                return autoUpdate != null && autoUpdate.Equals("True");
            }
            set { this.SetUserValue("Auto_Update", value == true ? "1" : "True"); }
        }

        public int Type
        {
            get
            {
                Prop prop = this.GetProp("Milestone");
                if (prop == null)
                {
                    return -1;
                }

                string typeName = prop.Value.Val;
                // Linear, case-sensitive search of TypeNames: a value of Progress gives 4, and an
                // unknown name gives -1.
                for (int i = 0; i < TypeNames.Length; i++)
                {
                    if (TypeNames[i].Equals(typeName))
                    {
                        return i;
                    }
                }

                return -1;
            }
            set
            {
                // Values outside 0..8, such as -1 or 9, are ignored.
                if (value < 0 || value >= TypeNames.Length) return;

                Prop prop = this.GetProp("Milestone");
                // A missing Milestone prop is created as a fixed list before its value is set to
                // the chosen name.
                if (prop == null)
                {
                    prop = new Prop(this.shape.afny());
                    prop.Name = "Milestone";
                    prop.Label.Value = "1";
                    prop.Format.Value = "9";
                    prop.Type.Value = TypePropValue.FixedList;
                    this.shape.Props.Add(prop);
                }
                prop.Value.Val = TypeNames[value];
            }
        }

        public int DateFormat
        {
            get
            {
                string format = this.GetUserValue("Date_Format");
                // The stored Date_Format text, which is null when no such user exists, is mapped
                // to an integer by DateFormatter.lem.
                int dateFormat = DateFormatter.lem(format);
                return dateFormat;
            }
            set
            {
                // The number becomes two texts: the format kept in Date_Format and the display
                // string kept in Date_Fmt_String.
                string format = DateFormatter.lem(value);
                string formatString = DateFormatter.len(value);

                if (format.Length == 0)
                {
                    //不符合规范的格式，就不进行任何操作了
                    return;

                }
                User user = this.GetUser("Date_Format");
                if (user == null)
                {
                    user = this.AddUser("Date_Format");
                    user.Value.Ufev.Unit = MeasureConst.STR;
                    user.Prompt.Ufe.F = "OpenText(\"Milestone_Fmt\")";
                }
                user.Value.Val = format;

                this.SetUserValue("Date_Fmt_String", formatString);

                // The date prop is only updated here, never created, so a format set before any
                // date is applied later by the MilestoneDate setter.
                Prop prop = this.GetProp("Milestone_Date");
                if (prop != null)
                {
                    prop.Format.Value = format;
                }
            }
        }

        public string DateFormatString
        {
            get { return this.GetUserValue("Date_Format"); }
            set
            {
                // The text is wrapped as a formula, so Milestone_Fmt is stored as
                // OpenText("Milestone_Fmt"), and the getter returns this wrapped form.
                string format = "OpenText(\"" + value + "\")";

                User user = this.GetUser("Date_Format");
                if (user == null)
                {
                    user = this.AddUser("Date_Format");
                    user.Value.Ufev.Unit = MeasureConst.STR;
                    user.Prompt.Ufe.F = "OpenText(\"Milestone_Fmt\")";
                }
                user.Value.Val = format;

                Prop prop = this.GetProp("Milestone_Date");
                if (prop != null)
                {
                    prop.Format.Value = format;
                }
            }
        }
        public Shape Shape
        {
            get { return this.shape; }
        }

        private User GetUser(string name)
        {
            return this.shape.Users.GetUser(name);
        }

        private string GetUserValue(string name)
        {
            User user = this.GetUser(name);
            if (user != null)
            {
                return user.Value.Val;
            }
            return null;
        }

        /// <summary>
        /// Appends a new user without checking for an existing name; the callers look the name up
        /// first so no duplicate is added.
        /// </summary>
        private User AddUser(string name)
        {
            User user = new User(this.shape.afny());
            user.Name = name;
            this.shape.Users.Add(user);
            return user;
        }

        private void SetUserValue(string name, string value)
        {
            User user = this.GetUser(name);
            if (user == null)
            {
                user = this.AddUser(name);
            }
            user.Value.Val = value;
        }

        private Prop GetProp(string name)
        {
            return this.shape.Props.aexg(name);
        }
    }
}
