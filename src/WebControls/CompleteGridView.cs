using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolvaLin.Web.UI.WebControls
{
    /// <summary>
    /// A GridView that can show a filter bar, let the user unselect the selected row and show a
    /// detail template under the selected row.
    /// </summary>
    /// <remarks>
    /// The designer is named as text, so the designer types are only loaded by a design host.
    /// </remarks>
    [Designer("SolvaLin.Web.UI.Design.WebControls.CompleteGridViewDesigner, SolvaLin.Web.UI")]
    public class CompleteGridView : GridView
    {
        private ITemplate detailTemplate;
        private AdvancedFilterOptions filterOptions;
        private TextBox filterTextBox;
        private object selectedDataItem;

        /// <summary>
        /// Gets or sets whether the filter bar is shown
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool ShowFilter
        {
            get
            {
                object o = ViewState["ShowFilter"];
                return o != null && (bool)o;
            }
            set { ViewState["ShowFilter"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the selected row offers an Unselect button
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool ShowUnselect
        {
            get
            {
                object o = ViewState["ShowUnselect"];
                return o != null && (bool)o;
            }
            set { ViewState["ShowUnselect"] = value; }
        }

        /// <summary>
        /// Gets or sets the template shown under the selected row, bound to that row's data item
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewRow))]
        public ITemplate DetailTemplate
        {
            get { return detailTemplate; }
            set { detailTemplate = value; }
        }

        /// <summary>
        /// Builds the rows, limited to those that match the filter when binding, and adds the
        /// filter bar, the Unselect button and the detail row.
        /// </summary>
        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            if (dataBinding && dataSource != null && ShowFilter)
            {
                dataSource = Filter(dataSource, (string)ViewState["FilterText"],
                    (string)ViewState["FilterAndOr"] != "OR", (string)ViewState["FilterWhere"] == "Beginning");
            }
            int count = base.CreateChildControls(dataSource, dataBinding);
            Table table = Controls.Count > 0 ? Controls[0] as Table : null;
            if (table == null)
            {
                return count;
            }
            int span = Rows.Count > 0 ? Rows[0].Cells.Count : 1;
            if (ShowFilter)
            {
                TableCell cell = AddRow(table, 0, span);
                filterTextBox = new TextBox();
                filterTextBox.ID = "filterText";
                filterTextBox.Text = (string)ViewState["FilterText"];
                cell.Controls.Add(filterTextBox);
                if (filterOptions == null)
                {
                    filterOptions = new AdvancedFilterOptions();
                    filterOptions.Parent = this;
                }
                filterOptions.InstantiateIn(cell);
                SelectValue(filterOptions.AndOrList, (string)ViewState["FilterAndOr"]);
                SelectValue(filterOptions.WhereList, (string)ViewState["FilterWhere"]);
                Button button = new Button();
                button.Text = "Filter";
                button.CommandName = "Filter";
                button.CausesValidation = false;
                cell.Controls.Add(button);
            }
            if (SelectedIndex >= 0 && SelectedIndex < Rows.Count)
            {
                GridViewRow selected = Rows[SelectedIndex];
                if (ShowUnselect)
                {
                    LinkButton unselect = new LinkButton();
                    unselect.Text = "Unselect";
                    unselect.CommandName = "Unselect";
                    unselect.CausesValidation = false;
                    selected.Cells[0].Controls.Add(new LiteralControl(" "));
                    selected.Cells[0].Controls.Add(unselect);
                }
                if (DetailTemplate != null)
                {
                    TableCell cell = AddRow(table, table.Rows.GetRowIndex(selected) + 1, span);
                    DetailTemplate.InstantiateIn(cell);
                    if (dataBinding)
                    {
                        GridViewRow detail = (GridViewRow)cell.Parent;
                        detail.DataItem = selectedDataItem;
                        detail.DataBind();
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Handles the Filter and Unselect commands, then raises RowCommand.
        /// </summary>
        protected override void OnRowCommand(GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Filter")
            {
                ViewState["FilterText"] = filterTextBox.Text;
                ViewState["FilterAndOr"] = filterOptions.AndOrList.SelectedValue;
                ViewState["FilterWhere"] = filterOptions.WhereList.SelectedValue;
                RequiresDataBinding = true;
            }
            else if (e.CommandName == "Unselect")
            {
                SelectedIndex = -1;
                RequiresDataBinding = true;
            }
            base.OnRowCommand(e);
        }

        /// <summary>
        /// Keeps the selected row's data item for the detail row, as a row need not keep it after binding.
        /// </summary>
        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow && e.Row.RowIndex == SelectedIndex)
            {
                selectedDataItem = e.Row.DataItem;
            }
            base.OnRowDataBound(e);
        }

        /// <summary>
        /// Rebinds, so the Unselect button and the detail row follow the selection.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            RequiresDataBinding = true;
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Adds a row of one cell spanning all columns at the given place in the table.
        /// </summary>
        private static TableCell AddRow(Table table, int index, int span)
        {
            GridViewRow row = new GridViewRow(-1, -1, DataControlRowType.Separator, DataControlRowState.Normal);
            TableCell cell = new TableCell();
            cell.ColumnSpan = span;
            row.Cells.Add(cell);
            table.Rows.AddAt(index, row);
            return cell;
        }

        private static void SelectValue(ListControl list, string value)
        {
            if (value != null)
            {
                list.SelectedValue = value;
            }
        }

        /// <summary>
        /// Keeps the items whose values, as text, begin with or contain every term (all) or at
        /// least one term (not all), ignoring case. The terms are the text split at white space.
        /// </summary>
        private static IEnumerable Filter(IEnumerable items, string text, bool all, bool beginning)
        {
            string[] terms = (text ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (terms.Length == 0)
            {
                return items;
            }
            ArrayList matching = new ArrayList();
            foreach (object item in items)
            {
                int matched = 0;
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                foreach (string term in terms)
                {
                    foreach (PropertyDescriptor property in properties)
                    {
                        string value = Convert.ToString(property.GetValue(item));
                        int at = value.IndexOf(term, StringComparison.OrdinalIgnoreCase);
                        if (beginning ? at == 0 : at >= 0)
                        {
                            matched++;
                            break;
                        }
                    }
                }
                if (all ? matched == terms.Length : matched > 0)
                {
                    matching.Add(item);
                }
            }
            return matching;
        }
    }
}
