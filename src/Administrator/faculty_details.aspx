<%@ Page Language="C#" AutoEventWireup="true" CodeFile="faculty_details.aspx.cs" Inherits="Administrator_faculty_details" %>
<!DOCTYPE html>
<html>
<head><title>Faculty</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Faculty</h1>
        <asp:Panel ID="panel_faculty_detail" runat="server">
            <asp:GridView ID="gridview_faculty_detail" runat="server" AllowPaging="true" DataKeyNames="user_id,active" OnRowCommand="gridview_faculty_detail_RowCommand" OnRowDataBound="gridview_faculty_detail_RowDataBound" OnPageIndexChanging="gridview_faculty_detail_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Delete">
                        <ItemTemplate><asp:CheckBox ID="checkbox_delete" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate><asp:Button ID="btn_block_unblock" runat="server" CommandName="block_unblock" CommandArgument='<%# ((GridViewRow)Container).RowIndex %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:ButtonField CommandName="more_detail" Text="More detail" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_delete" runat="server" Text="Delete" OnClick="btn_delete_Click" />
            <asp:Button ID="btn_add_new_faculty" runat="server" Text="Add new" OnClick="btn_add_new_faculty_Click" />
            <asp:Label ID="label_success" runat="server" />
        </asp:Panel>
        <asp:Panel ID="panel_faculty_detail_zoom" runat="server" Visible="false">
            <asp:DetailsView ID="detailsview_faculty_detail_zoom" runat="server" />
            <asp:Button ID="btn_back" runat="server" Text="Back" OnClick="btn_back_Click" />
        </asp:Panel>
        <asp:Panel ID="panel_add_new_faculty" runat="server" Visible="false">
            User id: <asp:TextBox ID="TextBox_user_id" runat="server" ReadOnly="true" /><br />
            First name: <asp:TextBox ID="txtbox_first_name" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_first_name" runat="server" ControlToValidate="txtbox_first_name" ErrorMessage="Enter first name." /><br />
            Last name: <asp:TextBox ID="txtbox_last_name" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_last_name" runat="server" ControlToValidate="txtbox_last_name" ErrorMessage="Enter last name." /><br />
            Username: <asp:TextBox ID="txtbox_username" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_username" runat="server" ControlToValidate="txtbox_username" ErrorMessage="Enter username." />
            <asp:CustomValidator ID="customvalidator_unique_username" runat="server" ControlToValidate="txtbox_username" OnServerValidate="customvalidator_unique_username_ServerValidate" ErrorMessage="This username is taken." /><br />
            Password: <asp:TextBox ID="txtbox_password" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_password" runat="server" ControlToValidate="txtbox_password" ErrorMessage="Enter password." />
            <asp:CustomValidator ID="customvalidator_password_length" runat="server" ControlToValidate="txtbox_password" OnServerValidate="customvalidator_password_length_ServerValidate" ErrorMessage="Password must have at least 6 characters." /><br />
            Email: <asp:TextBox ID="txtbox_email" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_email" runat="server" ControlToValidate="txtbox_email" ErrorMessage="Enter email." />
            <asp:CustomValidator ID="customvalid_unique_email" runat="server" ControlToValidate="txtbox_email" OnServerValidate="customvalid_unique_email_ServerValidate" ErrorMessage="This email is taken." /><br />
            Subject: <asp:DropDownList ID="DropDownList_subject" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_subject" runat="server" ControlToValidate="DropDownList_subject" InitialValue="0" ErrorMessage="Select a subject." /><br />
            Qualification: <asp:DropDownList ID="dropdownlist_qualification" runat="server">
                <asp:ListItem>B.Sc.</asp:ListItem>
                <asp:ListItem>M.Sc.</asp:ListItem>
                <asp:ListItem>B.Ed.</asp:ListItem>
                <asp:ListItem>M.Ed.</asp:ListItem>
                <asp:ListItem>Ph.D.</asp:ListItem>
            </asp:DropDownList><br />
            Gender: <asp:RadioButtonList ID="radiobtnlist_gender" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem>Male</asp:ListItem>
                <asp:ListItem>Female</asp:ListItem>
            </asp:RadioButtonList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_gender" runat="server" ControlToValidate="radiobtnlist_gender" ErrorMessage="Select gender." /><br />
            <asp:Button ID="btn_save" runat="server" Text="Save" OnClick="btn_save_Click" />
            <asp:Button ID="btn_add_new_faculty_back" runat="server" Text="Back" OnClick="btn_add_new_faculty_back_Click" CausesValidation="false" />
            <asp:Label ID="lbl_faculty_registered_successfully" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>
