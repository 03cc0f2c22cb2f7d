/*
 * Tests DateTimeStringEditor through the design-time hooks it receives. A fake PropertyGrid serves
 * both as the context and, through GetService, as the editor service. Its DropDownControl only
 * records that a control was shown and returns at once. A date value must come back as text after
 * the drop-down closes, and text is returned unchanged when no date is picked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SolvaLin.Web.UI.Design.WebControls;
using Xunit;

namespace SolvaLin.Web.UI.Tests
{
    public class DateTimeStringEditorTests
    {
        /// <summary>
        /// Plays the property grid's part: the context of the edited property, and the service that
        /// shows the editor's drop-down, which the user closes at once.
        /// </summary>
        private class PropertyGrid : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public bool DroppedDown;

            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }

            public object GetService(Type serviceType)
            {
                // Only the drop-down service is offered, and every other request gets null.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public void CloseDropDown() { }
            /// <summary>
            /// Returns at once, as if the user closed the drop-down without picking. DroppedDown
            /// records that the editor did show it.
            /// </summary>
            public void DropDownControl(Control control) { DroppedDown = true; }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        }

        [Fact]
        public void EditValueGivesTheDateAsText()
        {
            PropertyGrid grid = new PropertyGrid();
            object text = new DateTimeStringEditor().EditValue(grid, grid, new DateTime(2026, 3, 7));
            Assert.True(grid.DroppedDown);
            // The expected text is a two-digit day and month followed by a four-digit year, each
            // separated by a point.
            Assert.Equal("07.03.2026", text);
        }

        [Fact]
        public void EditValueGivesTextBackAsItIsWhenNoDateIsPicked()
        {
            PropertyGrid grid = new PropertyGrid();
            // The text is not a DateTime, and the drop-down closes without a pick, so the editor
            // gives the original string back unchanged.
            Assert.Equal("7 March", new DateTimeStringEditor().EditValue(grid, grid, "7 March"));
        }
    }
}
