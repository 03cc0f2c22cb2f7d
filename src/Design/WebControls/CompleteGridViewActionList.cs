using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Web.UI.Design.WebControls;

namespace SolvaLin.Web.UI.Design.WebControls
{
    /// <summary>
    /// Base SmartTag Panel Glyph for CompleteGridView
    /// </summary>
    public class CompleteGridViewActionList : DesignerActionList
    {
        private CompleteGridViewDesigner _gridViewDesigner;

        /// <summary>
        /// Public Constructor to create the smarttag
        /// </summary>
        /// <param name="gridViewDesigner"></param>
        public CompleteGridViewActionList(CompleteGridViewDesigner gridViewDesigner)
            : base(gridViewDesigner.Component)
        {
            // Both property items bind by name to EnableFiltering and EnableUnselecting on this
            // list, which pass the values on to this designer.
            _gridViewDesigner = gridViewDesigner;
        }

        /// <summary>
        /// gets the DesignerActionItem which will be rendered inside the panel
        /// </summary>
        /// <returns></returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // The first argument must match a public property name on this class, or the item
            // cannot bind to a value.
            items.Add(
                    new DesignerActionPropertyItem(
                        "EnableFiltering",
                        "Enable Filtering",
                        "Behavior",
                        "Allow Filtering Description"
                        )
                    );

            items.Add(
                new DesignerActionPropertyItem(
                    "EnableUnselecting",
                    "Enable Unselecting",
                    "Behavior",
                    "Allow Unselecting Description"
                    )
                );

            return items;
        }

        /// <summary>
        /// Autoshow the glyph panel when the Actions is invoked
        /// </summary>
        public override bool AutoShow
        {
            get
            {
                // Always true, so the panel opens on its own. Assigned values are ignored.
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets whether filtering is enabled
        /// </summary>
        public bool EnableFiltering
        {
            get
            {
                return _gridViewDesigner.EnableFiltering;
            }
            set
            {
                // Goes through the designer so the change is made as a designer transaction and
                // not written straight to the control.
                _gridViewDesigner.EnableFiltering = value;
            }
        }

        /// <summary>
        /// Gets or sets whether unselecting is enabled
        /// </summary>
        public bool EnableUnselecting
        {
            get
            {
                return _gridViewDesigner.EnableUnselecting;
            }
            set
            {
                _gridViewDesigner.EnableUnselecting = value;
            }
        }
    }
}
