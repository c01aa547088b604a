<%@ Page Language="C#" AutoEventWireup="true" CodeFile="change_password.aspx.cs" Inherits="Administrator_change_password" %>
<!DOCTYPE html>
<html>
<head><title>Change password</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Change password</h1>
        Current password: <asp:TextBox ID="TextBox_current_password" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_current_password" runat="server" ControlToValidate="TextBox_current_password" ErrorMessage="Enter current password." />
        <asp:CustomValidator ID="CustomValidator_current_password_match" runat="server" ControlToValidate="TextBox_current_password" OnServerValidate="CustomValidator_current_password_match_ServerValidate" ErrorMessage="Current password is wrong." /><br />
        New password: <asp:TextBox ID="TextBox_new_password" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_new_password" runat="server" ControlToValidate="TextBox_new_password" ErrorMessage="Enter new password." />
        <asp:CustomValidator ID="CustomValidator_password_length" runat="server" ControlToValidate="TextBox_new_password" OnServerValidate="CustomValidator_password_length_ServerValidate" ErrorMessage="Password must have at least 6 characters." /><br />
        Confirm new password: <asp:TextBox ID="TextBox_confirm_new_password" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_confirm_new_password" runat="server" ControlToValidate="TextBox_confirm_new_password" ErrorMessage="Confirm new password." />
        <asp:CompareValidator ID="CompareValidator_confirm_new_password" runat="server" ControlToValidate="TextBox_confirm_new_password" ControlToCompare="TextBox_new_password" ErrorMessage="Passwords do not match." /><br />
        <asp:Button ID="btn_change" runat="server" Text="Change" OnClick="btn_change_Click" />
        <asp:Button ID="btn_back" runat="server" Text="Back" OnClick="btn_back_Click" CausesValidation="false" />
        <asp:Label ID="Label_successfull_change_password" runat="server" />
    </form>
</body>
</html>
