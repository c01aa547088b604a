/*
 * Lets an administrator list, block or unblock, inspect, delete and register faculty members.
 * Page_Load applies the same login and role redirects, then binds the grid only on the first
 * request, and each handler that changes data rebinds it afterwards. Three panels share the page:
 * the grid list, a zoomed details view and an add-new-faculty form, and the button handlers switch
 * which one is visible. Changes go to the business layer as a Hashtable of strings keyed TABLENAME
 * plus CONDITION, UPDATEVALUE or COLUMN_NAME and COLUMN_VALUES, built by concatenation. Grid rows
 * are identified through the DataKeys values user_id and active.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
public partial class Administrator_faculty_details : System.Web.UI.Page
{
    /// <summary>
    /// A business-layer object is made for each page request and shared by every handler on the
    /// page.
    /// </summary>
    Bussineslayer bl = new Bussineslayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        string login_type = Login_As.login_user_type;

        if (!bl.logged_in(Convert.ToInt32(Session["user_id"])))
        {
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
        // Binding again on a postback would replace the rows before the event handlers run, which
        // would discard the ticked delete checkboxes and shift the row that a command refers to.
        if (!Page.IsPostBack)
        {
            fillgrid();
        }
    }
    public void fillgrid()
    {
        // The DataKeys lookups elsewhere on the page need the grid's DataKeyNames to include
        // user_id and active.
        gridview_faculty_detail.DataSource = bl.getfacultydetail();
        gridview_faculty_detail.DataBind();
    }
    protected void gridview_faculty_detail_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "block_unblock")
        {
            // CommandArgument is used as a row index into DataKeys, and DataKeys holds only the
            // rows of the current grid page.
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string user_id = gridview_faculty_detail.DataKeys[index].Values["user_id"].ToString();
            string active = gridview_faculty_detail.DataKeys[index].Values["active"].ToString();
            // This flips "1" to "0" and "0" to "1", and any other value is written back unchanged.
            if (active == "1")
            {
                active = "0";
            }
            else if (active == "0")
            {
                active = "1";
            }
            Hashtable hs = new Hashtable();
            // For example, user_id 7 with active "1" gives "active=0" and "user_id=7".
            string value = "active=" + active;
            string condition = "user_id=" + user_id;
            hs.Add("TABLENAME", "faculty");
            hs.Add("UPDATEVALUE", value);
            hs.Add("CONDITION", condition);
            int result = bl.update(hs);
            // Only a result of exactly 1 counts as success, and any other result shows
            // "Unsuccessful" and leaves the grid as it was.
            if (result == 1)
            {
                label_success.Text = "Successfully";
                label_success.ForeColor = System.Drawing.Color.Green;
                label_success.Font.Bold = true;
                fillgrid();
            }
            else
            {
                label_success.Text = "Unsuccessful";
                label_success.ForeColor = System.Drawing.Color.Red;
                label_success.Font.Bold = true;
            }
        }
        else if (e.CommandName == "more_detail")
        {
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string user_id = gridview_faculty_detail.DataKeys[index].Values["user_id"].ToString();

            detailsview_faculty_detail_zoom.DataSource = bl.getfacultydetailbyid(user_id);
            detailsview_faculty_detail_zoom.DataBind();
            // This hides the list and shows the zoomed record, and btn_back_Click switches them
            // back.
            panel_faculty_detail.Visible = false;
            panel_faculty_detail_zoom.Visible = true;
        }
    }
    protected void gridview_faculty_detail_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Button btn_block_unblock = (Button)e.Row.FindControl("btn_block_unblock");
            string active = gridview_faculty_detail.DataKeys[e.Row.RowIndex].Values["active"].ToString();
            // The button label names the action the RowCommand toggle will take, so an active row
            // shows Block, and values other than "0" or "1" keep the text set in the markup.
            if (active == "1")
            {
                btn_block_unblock.Text = "Block";
            }
            else if (active == "0")
            {
                btn_block_unblock.Text = "Unblock";
            }
        }
    }
    protected void btn_back_Click(object sender, EventArgs e)
    {
        panel_faculty_detail.Visible = true;
        panel_faculty_detail_zoom.Visible = false;
    }
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        // This becomes 1 once any checkbox is ticked, and each checked row is deleted in turn
        // before the grid is bound again.
        int select = 0;
        foreach (GridViewRow gvrow in gridview_faculty_detail.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("checkbox_delete");
            if (chk.Checked)
            {
                select = 1;
                string faculty_id = gridview_faculty_detail.DataKeys[gvrow.RowIndex].Values["user_id"].ToString();
                DeleteData(faculty_id);
            }
        }
        // The message depends only on whether a row was ticked, because DeleteData does not return
        // the outcome of bl.delete.
        if (select == 0)
        {
            label_success.Text = "Please select a row.";
            label_success.ForeColor = System.Drawing.Color.Red;
            label_success.Font.Bold = true;
        }
        else
        {
            label_success.Text = "Deleted Successfully.";
            label_success.ForeColor = System.Drawing.Color.Green;
            label_success.Font.Bold = true;
            fillgrid();
        }
    }
    public void DeleteData(string faculty_id)
    {
        Hashtable hs = new Hashtable();
        // For example, faculty_id "12" gives the condition "user_id=12".
        string condition = "user_id=" + faculty_id;
        hs.Add("TABLENAME", "faculty");
        hs.Add("CONDITION", condition);
        bl.delete(hs);
    }

    protected void customvalidator_password_length_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (txtbox_password.Text.Length < 6)
        {
            args.IsValid = false;
        }
    }
    protected void customvalidator_unique_username_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string username = txtbox_username.Text;
        // A true result from the check fails the validator.
        Boolean flag = bl.check_unique_faculty_username(username);
        if (flag == true)
        {
            args.IsValid = false;
        }
    }
    protected void customvalid_unique_email_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string email = txtbox_email.Text;
        // A true result from the email check fails the validator, in the same way as the username
        // check.
        Boolean flag = bl.check_unique_faculty_email(email);
        if (flag == true)
        {
            args.IsValid = false;
        }
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            int fk_subject_id = Convert.ToInt32(DropDownList_subject.SelectedValue);
            // Each single quote is doubled so the text can sit inside the single-quoted values
            // built below, so that O'Neil becomes O''Neil.
            string first_name = txtbox_first_name.Text.Replace("'", "''");
            string last_name = txtbox_last_name.Text.Replace("'", "''");
            string username = txtbox_username.Text.Replace("'", "''");
            // The password is hashed rather than quote-escaped, and its MD5 hex output holds only
            // hex digits.
            string password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtbox_password.Text, "MD5");
            string email = txtbox_email.Text.Replace("'", "''");
            string qualification = dropdownlist_qualification.SelectedValue.Replace("'", "''");
            string gender = radiobtnlist_gender.SelectedValue;
            string profile_image;
            // The image is chosen before gender is escaped, and any value other than "Male",
            // including no selection, gets the female image.
            if (gender == "Male")
            {
                profile_image = "images/male.jpg";
            }
            else
            {
                profile_image = "images/female.jpg";
            }
            gender = gender.Replace("'", "''");
            Hashtable hs = new Hashtable();
            hs.Add("TABLENAME", "faculty");
            // The order of these columns must match the order of the values in COLUMN_VALUES.
            hs.Add("COLUMN_NAME", "fk_subject_id, first_name, last_name, username, password, email, qualification, gender, profile_image");
            // fk_subject_id goes in unquoted as a number and every other value goes in quotes, so
            // subject 3 gives a string that starts "3 ,'".
            hs.Add("COLUMN_VALUES", fk_subject_id + " ,'" + first_name + "', '" + last_name + "', '" + username + "', '" + password + "','" + email + "' , '" + qualification + "','" + gender + "', '" + profile_image + "'");
            int result = bl.registration(hs);
            // Only -1 is treated as failure, and any other result counts as a successful
            // registration.
            if (result == -1)
            {
                lbl_faculty_registered_successfully.Text = "System down faculty not registered successfully.";
                lbl_faculty_registered_successfully.ForeColor = System.Drawing.Color.Red;
                lbl_faculty_registered_successfully.Font.Bold = true;
            }
            else
            {
                // The script is written into the response output, so the browser shows the alert
                // when the returned page loads.
                Response.Write("<script type='text/javascript'>alert('Faculty registered successfully!');</script>");
                refresh_add_new_faculty();
                fillgrid();
                panel_add_new_faculty.Visible = false;
                panel_faculty_detail.Visible = true;
            }
        }
    }
    /// <summary>
    /// The qualification and subject lists are not reset here, and the subject list is rebuilt the
    /// next time the form is opened.
    /// </summary>
    public void refresh_add_new_faculty()
    {
        txtbox_first_name.Text = "";
        txtbox_last_name.Text = "";
        txtbox_username.Text = "";
        txtbox_password.Text = "";
        txtbox_email.Text = "";
        radiobtnlist_gender.ClearSelection();
    }
    protected void btn_add_new_faculty_Click(object sender, EventArgs e)
    {
        panel_faculty_detail.Visible = false;
        panel_add_new_faculty.Visible = true;
        // The box shows the latest id plus one, so a latest id of "41" shows 42, but
        // btn_save_Click does not put this value into the insert.
        TextBox_user_id.Text = (Convert.ToInt32(bl.getlatestid("faculty")) + 1).ToString();
        fill_faculty_subject_drop_down_list();
    }
    public void fill_faculty_subject_drop_down_list()
    {
        DropDownList_subject.DataSource = bl.Getsubjectlist();
        DropDownList_subject.DataTextField = "subject_name";
        DropDownList_subject.DataValueField = "subject_id";
        DropDownList_subject.DataBind();
        // The placeholder's value is "0", so saving with it selected gives fk_subject_id 0.
        DropDownList_subject.Items.Insert(0, new ListItem("Select Subject", "0"));
    }
    protected void btn_add_new_faculty_back_Click(object sender, EventArgs e)
    {
        panel_faculty_detail.Visible = true;
        panel_add_new_faculty.Visible = false;
    }
    protected void gridview_faculty_detail_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid does not keep its data across postbacks, so each page change must bind it
        // again.
        gridview_faculty_detail.PageIndex = e.NewPageIndex;
        fillgrid();
    }
}
