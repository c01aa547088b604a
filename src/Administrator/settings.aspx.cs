/*
 * Guards the administrator settings page and holds no other logic. A session with no logged-in
 * user goes to the login page. A non-administrator is redirected by role: Faculty to the faculty
 * home, and Student or any other value to the site default.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Administrator_settings : System.Web.UI.Page
{
    Bussineslayer bl = new Bussineslayer();
    
    protected void Page_Load(object sender, EventArgs e)
    {
        string login_user_type = Login_As.login_user_type;
        #region Panel Login
        if (!bl.logged_in(Convert.ToInt32(Session["user_id"])))
        {
            Response.Redirect("../login.aspx");
        }
        #endregion
        #region Settings Page Load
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
        #endregion
    }
}
