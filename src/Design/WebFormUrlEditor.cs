/*
 * A URL editor whose file dialog offers Web Forms pages first and every file second, while editing
 * itself stays with the base UrlEditor.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;

namespace SolvaLin.Web.UI.Design
{
    public class WebFormUrlEditor : UrlEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, value);
        }

        protected override string Filter
        {
            get
            {
                // Pairs of description and pattern are separated by bars, and the first pair is
                // the default.
                return "Web Forms (*.aspx)|*.aspx|All Files (*.*)|*.*";
            }
        }
    }
}
