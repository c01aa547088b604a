<%@ Page Language="C#" AutoEventWireup="true" CodeFile="change_profile_image.aspx.cs" Inherits="Administrator_change_profile_image" %>
<!DOCTYPE html>
<html>
<head><title>Change profile image</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Change profile image</h1>
        <asp:Image ID="Image_profile_image" runat="server" Width="150" /><br />
        <asp:FileUpload ID="FileUpload_profile_image" runat="server" /><br />
        <asp:Button ID="btn_change_profile_image" runat="server" Text="Change" OnClick="btn_change_profile_image_Click" />
        <asp:Button ID="btn_back" runat="server" Text="Back" OnClick="btn_back_Click" />
        <asp:Label ID="Label_file_upload" runat="server" />
    </form>
</body>
</html>
