using System.Drawing;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace SolvaLin.Web.UI.Design.WebControls
{
    /// <summary>
    /// An auto format of a date-time picker, chosen by its name: "Remove Formatting",
    /// "Professional" or "Colorful".
    /// </summary>
    public class DateTimePickerAutoFormat : DesignerAutoFormat
    {
        /// <summary>
        /// Creates the auto format with the given name
        /// </summary>
        /// <param name="name">The name of the preset, shown in the designer's list</param>
        public DateTimePickerAutoFormat(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Clears the control's style, then gives it the look that this format's name stands for
        /// </summary>
        public override void Apply(Control control)
        {
            Style style = ((WebControl)control).ControlStyle;
            style.Reset();
            if (Name == "Professional")
            {
                style.BackColor = Color.White;
                style.ForeColor = Color.Black;
                style.BorderColor = Color.Gray;
                style.BorderStyle = BorderStyle.Solid;
                style.BorderWidth = Unit.Pixel(1);
                style.Font.Name = "Verdana";
                style.Font.Size = FontUnit.Point(8);
            }
            else if (Name == "Colorful")
            {
                style.BackColor = Color.LightYellow;
                style.ForeColor = Color.DarkBlue;
                style.BorderColor = Color.OrangeRed;
                style.BorderStyle = BorderStyle.Double;
                style.BorderWidth = Unit.Pixel(3);
                style.Font.Name = "Comic Sans MS";
                style.Font.Size = FontUnit.Point(10);
                style.Font.Bold = true;
            }
        }
    }
}
