<%@ Page Language="C#" AutoEventWireup="true" CodeFile="settings.aspx.cs" Inherits="Administrator_settings" %>
<!DOCTYPE html>
<html>
<head><title>Settings</title></head>
<body>
    <h1>Settings</h1>
    <a href="account_settings.aspx">Account settings</a>
    <a href="change_password.aspx">Change password</a>
    <a href="change_profile_image.aspx">Change profile image</a>
    <a href="admin_home.aspx">Home</a>
</body>
</html>
