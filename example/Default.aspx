<%@ Page Language="C#" %>
<%@ Register Assembly="SolvaLin.Web.UI" Namespace="SolvaLin.Web.UI.WebControls" TagPrefix="sl" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>CompleteGridView example</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:XmlDataSource ID="People" runat="server" XPath="people/person" EnableCaching="false">
            <Data>
                <people>
                    <person Name="Anna" City="Berlin" Job="Baker" />
                    <person Name="Annika" City="Bern" Job="Banker" />
                    <person Name="Hanna" City="Hannover" Job="Teacher" />
                    <person Name="Johann" City="Hamburg" Job="Baker" />
                    <person Name="Bernd" City="Oberhausen" Job="Teacher" />
                    <person Name="Peter" City="Munich" Job="Painter" />
                </people>
            </Data>
        </asp:XmlDataSource>
        <sl:CompleteGridView ID="Grid" runat="server" DataSourceID="People" AutoGenerateSelectButton="true"
            ShowFilter="true" ShowUnselect="true" EmptyDataText="No row matches the filter."
            SelectedRowStyle-BackColor="LightBlue">
            <DetailTemplate>
                Detail: <%# Eval("Name") %> works as <%# Eval("Job") %>.
            </DetailTemplate>
        </sl:CompleteGridView>
    </form>
</body>
</html>
