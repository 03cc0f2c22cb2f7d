/*
 * Supplies the auto-format choices offered for the date-time picker at design time, each a
 * DateTimePickerAutoFormat created by name.
 */
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

namespace SolvaLin.Web.UI.Design.WebControls
{
    public class DateTimePickerDesigner : ControlDesigner
    {
        public override DesignerAutoFormatCollection AutoFormats
        {
            get
            {
                // A new collection is built on every read, and the choices appear in the order
                // they are added: Remove Formatting, Professional, Colorful.
                DesignerAutoFormatCollection autoFormats = new DesignerAutoFormatCollection();

                DateTimePickerAutoFormat dtpaf = new DateTimePickerAutoFormat("Remove Formatting");
                autoFormats.Add(dtpaf);
                dtpaf = new DateTimePickerAutoFormat("Professional");
                autoFormats.Add(dtpaf);
                dtpaf = new DateTimePickerAutoFormat("Colorful");
                autoFormats.Add(dtpaf);

                return autoFormats;
            }
        }
    }
}
