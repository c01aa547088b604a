<%@ Page Language="C#" AutoEventWireup="true" CodeFile="account_settings.aspx.cs" Inherits="Administrator_account_settings" %>
<!DOCTYPE html>
<html>
<head><title>Account settings</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Account settings</h1>
        First name: <asp:TextBox ID="TextBox_first_name" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_first_name" runat="server" ControlToValidate="TextBox_first_name" ErrorMessage="Enter first name." /><br />
        Last name: <asp:TextBox ID="TextBox_last_name" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_last_name" runat="server" ControlToValidate="TextBox_last_name" ErrorMessage="Enter last name." /><br />
        Email: <asp:TextBox ID="TextBox_email" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_email" runat="server" ControlToValidate="TextBox_email" ErrorMessage="Enter email." />
        <asp:CustomValidator ID="customvalid_unique_email" runat="server" ControlToValidate="TextBox_email" OnServerValidate="customvalid_unique_email_ServerValidate" ErrorMessage="This email is already in use." /><br />
        <asp:Button ID="Button_update" runat="server" Text="Update" OnClick="Button_update_Click" />
        <asp:Button ID="Button_back" runat="server" Text="Back" OnClick="Button_back_Click" CausesValidation="false" />
        <asp:Label ID="Label_successfull_update_account" runat="server" />
    </form>
</body>
</html>
