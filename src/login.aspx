<%@ Page Language="C#" AutoEventWireup="true" CodeFile="login.aspx.cs" Inherits="login" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Sign in</h1>
        Username: <asp:TextBox ID="TextBox_username" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_username" runat="server" ControlToValidate="TextBox_username" ErrorMessage="Enter your username." /><br />
        Password: <asp:TextBox ID="TextBox_password" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_password" runat="server" ControlToValidate="TextBox_password" ErrorMessage="Enter your password." /><br />
        <asp:Button ID="btn_login" runat="server" Text="Sign in" OnClick="btn_login_Click" />
        <asp:Label ID="Label_login" runat="server" />
    </form>
</body>
</html>
