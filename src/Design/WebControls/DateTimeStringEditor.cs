using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace SolvaLin.Web.UI.Design.WebControls
{
    public class DateTimeStringEditor : DateTimeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returns the picked value as text with a two-digit day, a two-digit month and a
            // four-digit year, separated by dots; a value that is no date (none was picked) stays as it is.
            object picked = base.EditValue(context, provider, value);
            return picked is DateTime ? ((DateTime)picked).ToString("dd.MM.yyyy") : picked;
        }

    }
}
