/*
 * Builds the advanced filter controls as an ITemplate. When instantiated, it adds a labelled
 * AND/OR radio list and a labelled Beginning/Containing radio list to the container. It keeps both
 * lists in fields, so the properties can read the user's choices afterwards.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace SolvaLin.Web.UI.WebControls
{
	public class AdvancedFilterOptions : ITemplate
	{
		RadioButtonList andOrList;
        RadioButtonList whereList;
        CompleteGridView parent;
        
        public RadioButtonList WhereList
        {
            get { return whereList; }
            set { whereList = value; }
        }
        
        public CompleteGridView Parent
        {
	        get { return parent;  }
	        set { parent = value;  }
        }
        
        public RadioButtonList AndOrList
        {
	        get { return andOrList;  }
	        set { andOrList = value;  }
        }
        #region ITemplate Members
		
		/// <summary>
		/// Each call creates new lists and overwrites the fields, so the properties refer to the
		/// lists of the most recent container.
		/// </summary>
		public void InstantiateIn(Control container)
		{
            Label lb = new Label();
            lb.Text = "Operator: ";
            container.Controls.Add(lb);
            
            andOrList = new RadioButtonList();
            andOrList.RepeatDirection = RepeatDirection.Horizontal;
            andOrList.RepeatLayout = RepeatLayout.Flow;
            andOrList.Items.Add(new ListItem("AND", "AND"));
            andOrList.Items.Add(new ListItem("OR", "OR"));
            // AND, the first item, is selected by default.
            andOrList.SelectedIndex = 0;
            andOrList.Font.Bold = false;
            // A fixed ID lets this list be looked up by ID within the container.
            andOrList.ID = "andOrList";
            container.Controls.Add(andOrList);

            // With Flow layout the lists render inline, so this empty div puts the second group on
            // its own line.
            container.Controls.Add(new WebControl(HtmlTextWriterTag.Div));

            lb = new Label();
            lb.Text = "Where to search: ";
            container.Controls.Add(lb);

            whereList = new RadioButtonList();
            whereList.RepeatDirection = RepeatDirection.Horizontal;
            whereList.RepeatLayout = RepeatLayout.Flow;
            whereList.Items.Add(new ListItem("Beginning", "Beginning"));
            whereList.Items.Add(new ListItem("Containing", "Containing"));
            // Containing, the second item, is the default.
            whereList.SelectedIndex = 1;
            whereList.Font.Bold = false;
            whereList.ID = "whereList";
            container.Controls.Add(whereList);
        }

		#endregion
	}
}
