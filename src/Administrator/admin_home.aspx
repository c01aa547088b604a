<%@ Page Language="C#" AutoEventWireup="true" CodeFile="admin_home.aspx.cs" Inherits="Administrator_admin_home" %>
<!DOCTYPE html>
<html>
<head><title>Administrator</title></head>
<body>
    <h1>Administrator</h1>
    <a href="add_subject.aspx">Subjects</a>
    <a href="faculty_details.aspx">Faculty</a>
    <a href="student_details.aspx">Students</a>
    <a href="settings.aspx">Settings</a>
</body>
</html>
