/*
 * Signs an administrator in. The typed password is hashed to MD5 hex and passed with the username
 * to login_admin. On success the user id and the type "Administrator" are stored in the session
 * and the browser is sent to the admin home page; otherwise a red, bold error is shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class login : System.Web.UI.Page
{
    Bussineslayer bl = new Bussineslayer();
    protected void btn_login_Click(object sender, EventArgs e)
    {
        // IsValid is false when a validator on the page fails, such as an empty username, and then
        // no query runs.
        if (IsValid)
        {
            string password = FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox_password.Text, "MD5");
            int user_id = bl.login_admin(TextBox_username.Text, password);
            if (user_id != 0)
            {
                // The session must be written before Response.Redirect, which ends the response by
                // default.
                Session["user_id"] = user_id;
                Login_As.login_user_type = "Administrator";
                Response.Redirect("Administrator/admin_home.aspx");
            }
            else
            {
                Label_login.Text = "Wrong username or password.";
                Label_login.ForeColor = System.Drawing.Color.Red;
                Label_login.Font.Bold = true;
            }
        }
    }
}
