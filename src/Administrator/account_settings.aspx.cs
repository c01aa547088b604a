/*
 * Lets a signed-in administrator view and edit their own first name, last name and email.
 * Page_Load checks the login and the role, then fills the text boxes from the admin record on the
 * first request only, so posted edits are not overwritten on postback. On update, the validators
 * run first, including the unique-email check. The three values then go to bl.update as one SQL
 * fragment, and the form is refilled from the database on success.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Administrator_account_settings : System.Web.UI.Page
{
    Bussineslayer bl = new Bussineslayer();
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The role is read from Login_As, not from the session. Faculty are sent to their own
        // area; Student or any other value goes to the site default.
        string login_user_type = Login_As.login_user_type;
        #region Panel Login
        // A missing session entry converts to 0, which is what logged_in then receives.
        if (!bl.logged_in(Convert.ToInt32(Session["user_id"])))
        {
            Response.Redirect("../login.aspx");
        }
        #endregion
        #region Account Page Load
        if (login_user_type != "Administrator")
        {
            if (login_user_type == "Student")
            {
                Response.Redirect("../Default.aspx");
            }
            else if (login_user_type == "Faculty")
            {
                Response.Redirect("../Faculty/Default.aspx");
            }
            else { Response.Redirect("../Default.aspx"); }
        }
        if (!IsPostBack)
        {
            fill_account_seeting_page();
        }
        #endregion
    }
    public void fill_account_seeting_page()
    {
        #region Fill account setting page
        int user_id = Convert.ToInt32(Session["user_id"]);
        DataTable dt = bl.fill_account_settings_admin(user_id);
        // Only the first row is read, so the lookup must return at least one row for this user id.
        TextBox_first_name.Text = dt.Rows[0]["first_name"].ToString();
        TextBox_last_name.Text = dt.Rows[0]["last_name"].ToString();
        TextBox_email.Text = dt.Rows[0]["email"].ToString();
        #endregion
    }
    protected void customvalid_unique_email_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string email = TextBox_email.Text;
        int user_id = Convert.ToInt32(Session["user_id"]);
        string usertable = "admin";
        // A true result fails validation, which makes IsValid false and stops Button_update_Click
        // from saving.
        bool flag = bl.check_unique_email_account_settings(email, user_id, usertable);
        if (flag == true)
        {
            args.IsValid = false;
        }
    }
    protected void Button_back_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Administrator/settings.aspx");
    }
    protected void Button_update_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            int user_id = Convert.ToInt32(Session["user_id"]);

            string first_name = TextBox_first_name.Text;
            string last_name = TextBox_last_name.Text;
            string email = TextBox_email.Text;

            Hashtable update = new Hashtable();
            // Single quotes are doubled so each value stays inside its quoted literal; for example
            // O'Neil is written as 'O''Neil'.
            string updatevalues = "first_name = '" + first_name.Replace("'", "''") + "', last_name = '" + last_name.Replace("'", "''") + "', email = '" + email.Replace("'", "''") + "'";
            string condition = "user_id=" + user_id;
            update.Add("TABLENAME", "admin");
            update.Add("UPDATEVALUE", updatevalues);
            update.Add("CONDITION", condition);
            int returnvalue = bl.update(update);
            // Only a return of 1 counts as success; any other value shows the failure message and
            // leaves the fields as typed.
            if (returnvalue == 1)
            {
                Label_successfull_update_account.Text = "Your data changed successfully.";
                Label_successfull_update_account.ForeColor = System.Drawing.Color.Green;
                Label_successfull_update_account.Font.Bold = true;
                fill_account_seeting_page();
            }
            else
            {
                Label_successfull_update_account.Text = "System down your data not changed successfully.";
                Label_successfull_update_account.ForeColor = System.Drawing.Color.Red;
                Label_successfull_update_account.Font.Bold = true;
            }
        }
    }
}
