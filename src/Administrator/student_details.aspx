<%@ Page Language="C#" AutoEventWireup="true" CodeFile="student_details.aspx.cs" Inherits="Administrator_student_details" %>
<!DOCTYPE html>
<html>
<head><title>Students</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Students</h1>
        <asp:Panel ID="panel_student_detail" runat="server">
            <asp:GridView ID="gridview_student_detail" runat="server" AllowPaging="true" DataKeyNames="user_id,active" OnRowCommand="gridview_student_detail_RowCommand" OnRowDataBound="gridview_student_detail_RowDataBound" OnPageIndexChanging="gridview_student_detail_PageIndexChanging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:Button ID="btn_block_unblock" runat="server" CommandName="block_unblock" CommandArgument='<%# ((GridViewRow)Container).RowIndex %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:ButtonField CommandName="more_detail" Text="More detail" />
                </Columns>
            </asp:GridView>
            <asp:Label ID="label_success" runat="server" />
        </asp:Panel>
        <asp:Panel ID="panel_student_detail_zoom" runat="server" Visible="false">
            <asp:DetailsView ID="detailsview_student_detail_zoom" runat="server" />
            <asp:Button ID="btn_back" runat="server" Text="Back" OnClick="btn_back_Click" />
        </asp:Panel>
    </form>
</body>
</html>
