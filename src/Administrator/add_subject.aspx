<%@ Page Language="C#" AutoEventWireup="true" CodeFile="add_subject.aspx.cs" Inherits="Administrator_add_subject" %>
<!DOCTYPE html>
<html>
<head><title>Subjects</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Subjects</h1>
        <asp:Panel ID="panel_add_subject_grid" runat="server">
            <asp:GridView ID="gridview_add_subject" runat="server" AllowPaging="true" DataKeyNames="subject_id" OnPageIndexChanging="gridview_add_subject_PageIndexChanging" OnRowCommand="gridview_add_subject_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Delete">
                        <ItemTemplate><asp:CheckBox ID="checkbox_delete_subject" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:ButtonField CommandName="edit_subject" Text="Edit" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_delete" runat="server" Text="Delete" OnClick="btn_delete_Click" />
            <asp:Button ID="btn_add_new_subject" runat="server" Text="Add new" OnClick="btn_add_new_subject_Click" />
            <asp:Label ID="label_success" runat="server" />
        </asp:Panel>
        <asp:Panel ID="panel_add_new_subject_edit" runat="server" Visible="false">
            <asp:HiddenField ID="HiddenField_subject_id" runat="server" />
            <asp:HiddenField ID="HiddenField_save_type" runat="server" />
            Subject id: <asp:TextBox ID="textbox_subject_id" runat="server" ReadOnly="true" /><br />
            Subject name: <asp:TextBox ID="textbox_subject_name" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_subject_name" runat="server" ControlToValidate="textbox_subject_name" ErrorMessage="Enter subject name." />
            <asp:CustomValidator ID="CustomValidator_unique_subject" runat="server" ControlToValidate="textbox_subject_name" OnServerValidate="CustomValidator_unique_subject_ServerValidate" ErrorMessage="This subject is already listed." /><br />
            Information: <asp:TextBox ID="textbox_subject_info" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_subject_info" runat="server" ControlToValidate="textbox_subject_info" ErrorMessage="Enter information." /><br />
            <asp:Button ID="btn_save" runat="server" Text="Save" OnClick="btn_save_Click" />
            <asp:Button ID="btn_back" runat="server" Text="Back" OnClick="btn_back_Click" CausesValidation="false" />
            <asp:Label ID="lbl_subject_add_successfully" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>
