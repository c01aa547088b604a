/*
 * Lets a signed-in administrator change their own password. Page_Load sends a user who is not
 * logged in to the login page and sends other roles to their own default pages. When the change
 * button is clicked, two server validators run first: one checks the MD5 hash of the typed current
 * password against the stored one for the session's user id and the "admin" user type, and the
 * other requires a new password of at least six characters. The new hash is stored only if both
 * pass, and the form is cleared on success.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Administrator_change_password : System.Web.UI.Page
{
    /// <summary>
    /// A new business-layer object is made for each page request, and every check and update on
    /// this page goes through it.
    /// </summary>
    Bussineslayer bl = new Bussineslayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        string login_type = Login_As.login_user_type;
        // A missing Session["user_id"] converts to 0, which is passed to logged_in like any other
        // id.
        if (!bl.logged_in(Convert.ToInt32(Session["user_id"])))
        {
            // Response.Redirect with only a URL ends the response, so the role checks below do not
            // run after this.
            Response.Redirect("../login.aspx");
        }
        if (login_type != "Administrator")
        {
            if (login_type == "Student")
            {
                Response.Redirect("../Default.aspx");
            }
            else if (login_type == "Faculty")
            {
                Response.Redirect("../Faculty/Default.aspx");
            }
            else
            {
                Response.Redirect("../Default.aspx");
            }
        }
    }
    protected void CustomValidator_current_password_match_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // The typed text is handed to the check as its MD5 hex string, not as plain text.
        string current_password = FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox_current_password.Text, "MD5");
        int user_id = Convert.ToInt32(Session["user_id"]);
        string user_type = "admin";
        Boolean flag = bl.check_current_password(current_password, user_id, user_type);
        if (!flag)
        {
            // args.IsValid starts true, so failing the validator means clearing it here, which
            // then makes Page.IsValid false in btn_change_Click.
            args.IsValid = false;
        }
    }
    protected void CustomValidator_password_length_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // A five-character password fails and a six-character one passes.
        if (TextBox_new_password.Text.Length < 6)
        {
            args.IsValid = false;
        }
    }
    protected void btn_change_Click(object sender, EventArgs e)
    {
        // This is false if any validator on the page failed, and then no update is attempted.
        if (IsValid)
        {
            string new_password = FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox_new_password.Text, "MD5");
            int user_id = Convert.ToInt32(Session["user_id"]);
            string user_type = "admin";
            Boolean flag = bl.change_password(new_password, user_id, user_type);
            if (flag)
            {
                Label_successfull_change_password.Text = "Your password changed successfully!";
                Label_successfull_change_password.ForeColor = System.Drawing.Color.Green;
                Label_successfull_change_password.Font.Bold = true;
                // The boxes are emptied only on success, so after a failure the typed text stays
                // in place.
                refresh_change_password();
            }
            else
            {
                Label_successfull_change_password.Text = "System down you password not changed successfully.";
                Label_successfull_change_password.ForeColor = System.Drawing.Color.Red;
                Label_successfull_change_password.Font.Bold = true;
            }
        }
    }
    public void refresh_change_password()
    {
        TextBox_current_password.Text = "";
        TextBox_new_password.Text = "";
        TextBox_confirm_new_password.Text = "";
    }
    protected void btn_back_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Administrator/settings.aspx");
    }
}
