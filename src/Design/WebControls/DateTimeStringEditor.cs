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
            // four-digit year, separated by dots.
            return ((DateTime)base.EditValue(context, provider, value)).ToString("dd.MM.yyyy");
        }

    }
}
