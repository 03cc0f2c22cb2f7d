/*
 * Two panel states backed by int: Collapsed is 0, Expanded is 1.
 */
using System.Web.UI;

namespace SolvaLin.Web.UI.WebControls
{
    public enum PanelState : int
    {
        Collapsed, Expanded
    }
}
