/*
 * Drives a CompleteGridView through whole page requests without a web host. Each request builds a
 * GridPage and runs it on an HttpContext whose response writes into a string. The tests then read
 * the rendered HTML with regular expressions. Post rebuilds the form from the inputs of the last
 * rendered page, so hidden fields and view state carry over and each request depends on the one
 * before it. Name, Filter and Unselect find generated control names in that HTML, while Rows and
 * DetailRow read the grid's shown state back out of it.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SolvaLin.Web.UI.WebControls;
using Xunit;

namespace SolvaLin.Web.UI.Tests
{
    /// <summary>
    /// Runs a page holding a CompleteGridView bound to a data source control, and posts its form back
    /// as a browser does.
    /// </summary>
    public class CompleteGridViewTests
    {
        /// <summary>
        /// Builds the form, the XML source and the grid anew on every request, as ASP.NET recreates
        /// a page's controls. The test's setUp runs before the grid is added to the form, so its
        /// settings are in place before the grid joins the page's life cycle.
        /// </summary>
        private class GridPage : Page
        {
            private readonly Action<CompleteGridView> setUp;

            public GridPage(Action<CompleteGridView> setUp)
            {
                this.setUp = setUp;
            }

            protected override void OnInit(EventArgs e)
            {
                HtmlForm form = new HtmlForm();
                form.ID = "form1";
                Controls.Add(form);
                XmlDataSource source = new XmlDataSource();
                source.ID = "People";
                // With caching off, every request parses Data itself rather than relying on the
                // application cache.
                source.EnableCaching = false;
                // Each person element becomes a row and its Name and City attributes become
                // columns. With the select button this gives three cells per row, which Rows and
                // DetailRow count on.
                source.XPath = "people/person";
                source.Data = "<people><person Name='Anna' City='Berlin' /><person Name='Annika' City='Bern' />"
                    + "<person Name='Hanna' City='Hannover' /><person Name='Peter' City='Munich' /></people>";
                form.Controls.Add(source);
                CompleteGridView grid = new CompleteGridView();
                grid.ID = "Grid";
                grid.DataSourceID = "People";
                grid.AutoGenerateSelectButton = true;
                // Rows recognises the selected row by this class.
                grid.SelectedRowStyle.CssClass = "selected";
                setUp(grid);
                form.Controls.Add(grid);
                base.OnInit(e);
            }

            // Mono's HtmlForm reads HttpContext.Current here, which outside a web host is not set.
            protected override void OnPreRenderComplete(EventArgs e)
            {
                // Context is set only for this call and cleared afterwards, so no context is left
                // behind for the next request built by the same test.
                HttpContext.Current = Context;
                base.OnPreRenderComplete(e);
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// Shows the row's City as <c>&lt;%# Eval("City") %&gt;</c> in a page's markup does.
        /// </summary>
        private static readonly ITemplate Detail = new CompiledTemplateBuilder(container =>
        {
            Literal literal = new Literal();
            // GetDataItem gives the item currently being bound, and Eval reads its City attribute.
            literal.DataBinding += (sender, e) => literal.Text = "Detail of " + DataBinder.Eval(literal.Page.GetDataItem(), "City");
            container.Controls.Add(literal);
        });

        /// <summary>
        /// Kept so that Post can rebuild the same page with the same grid settings on every later
        /// request.
        /// </summary>
        private Action<CompleteGridView> setUp;
        /// <summary>
        /// Output of the latest request. Post, Name, Filter, Unselect, Rows and DetailRow all read
        /// it, so each must run after the request whose page it refers to.
        /// </summary>
        private string html;

        private void Open(Action<CompleteGridView> gridSetUp)
        {
            setUp = gridSetUp;
            Request("");
        }

        private void Request(string query)
        {
            StringWriter writer = new StringWriter();
            // An empty query makes the first request a plain GET. A query holding the page's
            // hidden fields is taken as a postback, since for GET requests the page reads postback
            // data from the query string.
            HttpContext context = new HttpContext(new HttpRequest("Default.aspx", "http://localhost/Default.aspx", query), new HttpResponse(writer));
            new GridPage(setUp).ProcessRequest(context);
            html = writer.ToString();
        }

        /// <summary>
        /// Posts the form's fields back, with the given fields (name, value, ...) in place of the shown ones.
        /// </summary>
        private void Post(string eventTarget, string eventArgument, params string[] fields)
        {
            NameValueCollection form = HttpUtility.ParseQueryString("");
            // Only self-closing input tags are collected, so any other kind of field reaches the
            // post only when passed in fields.
            foreach (Match input in Regex.Matches(html, "<input ([^>]*)/>"))
            {
                string type = Attribute(input, "type");
                // Submit buttons are left out so that only a button named in fields counts as
                // clicked. Of each radio group, only the checked button sends its value, as in a
                // browser.
                if (type != "submit" && (type != "radio" || input.Value.Contains("checked")))
                {
                    // Values are HTML-encoded in the markup, so they are decoded back to what a
                    // browser would send. A later input with the same name replaces an earlier
                    // one.
                    form[Attribute(input, "name")] = HttpUtility.HtmlDecode(Attribute(input, "value"));
                }
            }
            form["__EVENTTARGET"] = eventTarget;
            form["__EVENTARGUMENT"] = eventArgument;
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Fields must come in name and value pairs. With an odd count, index i + 1 runs
                // past the end of the array.
                form[fields[i]] = fields[i + 1];
            }
            // The collection renders as URL-encoded name=value pairs, which Request passes on as
            // the query.
            Request(form.ToString());
        }

        private static string Attribute(Match input, string name)
        {
            // Matches the attribute only when it follows a space and is in double quotes. It gives
            // "" when the attribute is absent.
            return Regex.Match(input.Value, " " + name + "=\"([^\"]*)\"").Groups[1].Value;
        }

        private string Name(string ending)
        {
            // Generated names carry their naming containers' prefixes, so a control is found by
            // how its name ends. The first match wins, and "" comes back when no name ends so.
            return Regex.Match(html, "name=\"([^\"]*" + Regex.Escape(ending) + ")\"").Groups[1].Value;
        }

        private void Filter(string text, string andOr, string where)
        {
            // Posts the text box and the two radio choices together with the button whose value is
            // Filter, so the grid sees that button as clicked. No event target is set.
            Post("", "", Name("$filterText"), text, Name("$andOrList"), andOr, Name("$whereList"), where,
                Regex.Match(html, "name=\"([^\"]*)\" value=\"Filter\"").Groups[1].Value, "Filter");
        }

        private void Unselect()
        {
            // The Unselect link posts back through __doPostBack, and its first argument,
            // HTML-encoded between &#39; quotes, is the event target.
            Post(Regex.Match(html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">Unselect").Groups[1].Value, "");
        }

        /// <summary>
        /// The names of the data rows shown, in order, each marked with * when it is selected.
        /// </summary>
        private string Rows()
        {
            StringBuilder names = new StringBuilder();
            // The first cell holds the select link and the second the Name, so Group 2 is the name
            // and Group 1 succeeds only on the selected row's class.
            foreach (Match row in Regex.Matches(html, "<tr( class=\"selected\")?>\\s*<td>.*?</td><td>(\\w+)</td>"))
            {
                names.Append(" " + row.Groups[2].Value + (row.Groups[1].Success ? "*" : ""));
            }
            return names.ToString().Trim();
        }

        /// <summary>
        /// The data row just above the detail row and the detail's text, or "" when there is none.
        /// </summary>
        private string DetailRow()
        {
            // The detail row is the tr straight after a data row, with one cell spanning all three
            // columns. Group 1 is that data row's Name, taken from the cell before its City.
            Match row = Regex.Match(html, "<td>(\\w+)</td><td>\\w+</td>\\s*</tr><tr>\\s*<td colspan=\"3\">([^<]*)</td>");
            return row.Success ? row.Groups[1].Value + ": " + row.Groups[2].Value : "";
        }

        [Fact]
        public void FilterBarLimitsTheRowsAndKeepsTheFilter()
        {
            Open(grid => grid.ShowFilter = true);
            // AND and Containing are the defaults before any filter is posted.
            Assert.Contains("value=\"AND\" checked=\"checked\"", html);
            Assert.Contains("value=\"Containing\" checked=\"checked\"", html);

            // With OR and Beginning, Anna and Annika begin with "ann", and Annika's Bern begins
            // with "bern". Hanna and Peter match neither term.
            Filter("ann bern", "OR", "Beginning");
            // Select$0 is the first row shown, so the selection index counts the filtered rows and
            // marks Anna.
            Post("Grid", "Select$0");
            Assert.Equal("Anna* Annika", Rows());
            Assert.Contains("value=\"ann bern\"", html);
            Assert.Contains("value=\"OR\" checked=\"checked\"", html);
            Assert.Contains("value=\"Beginning\" checked=\"checked\"", html);
            // The Unselect link stays away because ShowUnselect is not set.
            Assert.DoesNotContain("Unselect", html);
        }

        [Theory]
        [InlineData("ann bern", "OR", "Anna Annika Hanna")]
        [InlineData("ann bern", "AND", "Annika")]
        [InlineData("ANN", "AND", "Anna Annika Hanna")]
        [InlineData(" ", "OR", "Anna Annika Hanna Peter")]
        public void FilterRuleMatchesTermsInsideValuesIgnoringCase(string text, string andOr, string rows)
        {
            Open(grid => grid.ShowFilter = true);
            Filter(text, andOr, "Containing");
            // With AND, every term must appear in some value of the row, so only Annika in Bern
            // has both terms. With OR, Hanna counts through "ann" inside her name. Upper-case ANN
            // matches the same rows, and a blank text leaves all rows shown.
            Assert.Equal(rows, Rows());
        }

        [Fact]
        public void UnselectClearsTheSelection()
        {
            Open(grid => grid.ShowUnselect = true);
            // The filter bar is absent without ShowFilter, and Unselect appears only while a row
            // is selected.
            Assert.DoesNotContain("Unselect", html);
            Assert.DoesNotContain("Filter", html);

            Post("Grid", "Select$1");
            Assert.Equal("Anna Annika* Hanna Peter", Rows());
            Unselect();
            Assert.Equal("Anna Annika Hanna Peter", Rows());
            Assert.DoesNotContain("Unselect", html);
        }

        [Fact]
        public void DetailFollowsTheSelectedRow()
        {
            Open(grid =>
            {
                grid.ShowUnselect = true;
                grid.DetailTemplate = Detail;
            });
            Assert.Equal("", DetailRow());
            Post("Grid", "Select$1");
            Assert.Equal("Annika: Detail of Bern", DetailRow());
            // A postback with no event target keeps the selection, and with it the detail of
            // Annika's row.
            Post("", "");
            Assert.Equal("Annika: Detail of Bern", DetailRow());
            Post("Grid", "Select$3");
            Assert.Equal("Peter: Detail of Munich", DetailRow());
            Unselect();
            // Once unselected, no detail row is rendered at all.
            Assert.DoesNotContain("Detail of", html);
        }
    }
}
