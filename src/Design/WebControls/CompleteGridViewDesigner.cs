/*
 * Extends grid view design-time support for CompleteGridView. It adds an insert template to each
 * column template group and appends a separate detail template group. It also appends its own
 * smart-tag action list to the inherited ones. Two boolean properties read ShowFilter and
 * ShowUnselect from the designed control and write them back inside a designer transaction through
 * a callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI.Design.WebControls;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using SolvaLin.Web.UI.WebControls;

namespace SolvaLin.Web.UI.Design.WebControls
{
    public class CompleteGridViewDesigner : GridViewDesigner
    {
        /// <summary>
        /// Created on the first ActionLists read and reused afterwards, so every smart-tag request
        /// hands out the same list bound to this designer.
        /// </summary>
        private CompleteGridViewActionList actionList;

        public override TemplateGroupCollection TemplateGroups
        {
            get
            {
                TemplateGroupCollection baseGroups = base.TemplateGroups;
                foreach (TemplateGroup g in baseGroups)
                {
                    // Only groups whose name contains "Column[" get an InsertItemTemplate, whose
                    // templated object comes from the group's first template, so such a group must
                    // hold at least one template.
                    if (g.GroupName.Contains("Column["))
                    {
                        TemplateDefinition td = new TemplateDefinition(this, "InsertItemTemplate", g.Templates[0].TemplatedObject, "InsertItemTemplate");
                        td.SupportsDataBinding = true;
                        g.AddTemplateDefinition(td);
                    }
                }

                string templateName = "DetailTemplate";
                TemplateGroup group = new TemplateGroup(templateName);
                // The detail template is defined on the grid control itself rather than on a
                // column, and it sits in its own group added after the inherited ones.
                TemplateDefinition td2 = new TemplateDefinition(this, templateName, this.Component, templateName);
                td2.SupportsDataBinding = true;
                group.AddTemplateDefinition(td2);
                baseGroups.Add(group);

                return baseGroups;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                // Inherited action lists come first; this designer's list is added last.
                actionLists.AddRange(base.ActionLists);

                if (actionList == null)
                {
                    actionList = new CompleteGridViewActionList(this);
                }
                actionLists.Add(actionList);

                return actionLists;
            }
        }

        /// <summary>
        /// Gets or sets whether filtering is enabled
        /// </summary>
        public bool EnableFiltering
        {
            get
            {
                // The cast requires the designed component to be a CompleteGridView; any other
                // type throws InvalidCastException here.
                CompleteGridView gv = (CompleteGridView)this.Component;
                return gv.ShowFilter;
            }
            set
            {
                // Set the cursor as an hourglass during the change.
                Cursor current = Cursor.Current;
                // The previous cursor is saved first and restored in finally, so it comes back
                // even if the transacted change throws.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The new value travels as the callback's context, and the callback applies it
                    // inside a designer transaction with the given description.
                    ControlDesigner.InvokeTransactedChange(this.Component, 
                        new TransactedChangeCallback(EnableFilteringCallback), 
                        value, 
                        "GridView_EnableEditingTransaction");
                }
                finally
                {
                    // Reset the cursor to the default for all controls.
                    Cursor.Current = current;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether unselecting is enabled
        /// </summary>
        public bool EnableUnselecting
        {
            get
            {
                CompleteGridView gv = (CompleteGridView)this.Component;
                return gv.ShowUnselect;
            }
            set
            {
                // Set the cursor as an hourglass during the change.
                Cursor current = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Same pattern as EnableFiltering, with the same transaction description, but
                    // routed to the unselect callback.
                    ControlDesigner.InvokeTransactedChange(
                        this.Component, 
                        new TransactedChangeCallback(EnableUnselectingCallback), 
                        value, 
                        "GridView_EnableEditingTransaction"
                        );
                }
                finally
                {
                    // Reset the cursor to the default for all controls.
                    Cursor.Current = current;
                }
            }
        }

        private bool EnableFilteringCallback(object context)
        {
            // Without a bool context the callback flips the current setting. For example,
            // ShowFilter false with a null context gives true, while a bool context of false gives
            // false.
            bool enabled = !((CompleteGridView)this.Component).ShowFilter;
            if (context is bool)
            {
                enabled = (bool)context;
            }
            // Setting through the property descriptor, not the property itself, lets the
            // designer's component change notifications see the edit.
            PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(CompleteGridView))["ShowFilter"];
            property.SetValue(this.Component, enabled);
            // Returning true tells InvokeTransactedChange to commit the transaction.
            return true;
        }

        private bool EnableUnselectingCallback(object context)
        {
            // Same rule as the filtering callback: a missing bool context toggles ShowUnselect,
            // and a bool context sets it outright.
            bool enabled = !((CompleteGridView)this.Component).ShowUnselect;
            if (context is bool)
            {
                enabled = (bool)context;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(CompleteGridView))["ShowUnselect"];
            property.SetValue(this.Component, enabled);
            return true;
        }
    }
}
