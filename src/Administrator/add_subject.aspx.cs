/*
 * Manages the subject list through a paged grid of subjects, a soft delete driven by row
 * checkboxes, and one edit panel used for both adding and editing. The grid panel and the edit
 * panel are toggled so only one is visible at a time. HiddenField_save_type records whether the
 * edit panel was opened for an insert or an update, and both btn_save_Click and the uniqueness
 * validator branch on it. HiddenField_subject_id carries the edited subject's id across the
 * postback.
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

public partial class Administrator_add_subject : System.Web.UI.Page
{
    Bussineslayer bl = new Bussineslayer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Non-administrators are redirected by role. Response.Redirect with one argument ends the
        // response, so the grid is never bound for them.
        string login_user_type = Login_As.login_user_type;
        if (!bl.logged_in(Convert.ToInt32(Session["user_id"])))
        {
            Response.Redirect("../login.aspx");
        }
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
        // Binding only on the first request leaves the posted checkbox values in place for
        // btn_delete_Click to read. Handlers call fillgrid themselves after a change.
        if (!IsPostBack)
        {
            fillgrid();
        }
    }
    public void fillgrid()
    {
        DataTable dt = bl.getsubjectdetail();
        gridview_add_subject.DataSource = dt;
        gridview_add_subject.DataBind();
    }
    protected void gridview_add_subject_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Setting PageIndex alone does not redisplay the grid, so it is rebound.
        gridview_add_subject.PageIndex = e.NewPageIndex;
        fillgrid();
    }
    protected void gridview_add_subject_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "edit_subject")
        {
            // CommandArgument is parsed as a row index and used to look up that row's subject_id
            // in DataKeys.
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string subject_id = gridview_add_subject.DataKeys[index].Values["subject_id"].ToString();

            Subject model_subject = bl.getsubjectdetailbyid_variable(subject_id);

            HiddenField_subject_id.Value = model_subject.subject_id;
            textbox_subject_id.Text = model_subject.subject_id;
            textbox_subject_name.Text = model_subject.subject_name;
            textbox_subject_info.Text = model_subject.subject_info;

            panel_add_subject_grid.Visible = false;
            panel_add_new_subject_edit.Visible = true;
            // Marks the edit panel as an update, so btn_save_Click and the uniqueness validator
            // use the id in HiddenField_subject_id.
            HiddenField_save_type.Value = "update";
        }
    }
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        int count = 0;
        foreach (GridViewRow gr in gridview_add_subject.Rows)
        {
            CheckBox checkBox = (CheckBox)gr.FindControl("checkbox_delete_subject");
            if (checkBox.Checked == true)
            {
                // count works as a flag: it becomes 1 once any box is checked, however many rows
                // are deleted.
                count = 1;
                string subject_id = gridview_add_subject.DataKeys[gr.RowIndex].Values["subject_id"].ToString();
                DeleteData(subject_id);
            }
        }
        // Only rows on the current grid page are examined, since Rows holds just the displayed
        // page.
        if (count == 0)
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
    public void DeleteData(string subject_id)
    {
        Hashtable update = new Hashtable();
        // Deleting only sets active to 0, so the row stays in the subject table.
        string updatevalues = "active=0";
        // The id is placed unquoted into the condition, for example subject_id=12.
        string condition = "subject_id=" + subject_id;
        update.Add("TABLENAME", "subject");
        update.Add("UPDATEVALUE", updatevalues);
        update.Add("CONDITION", condition);
        bl.update(update);
    }

    
    protected void btn_add_new_subject_Click(object sender, EventArgs e)
    {
        refresh_add_new_subject();
        panel_add_subject_grid.Visible = false;
        panel_add_new_subject_edit.Visible = true;
        HiddenField_save_type.Value = "insert";
        // The shown id is the latest subject id plus one, so 41 follows 40. The insert in
        // btn_save_Click does not send it, since its column list holds only name and info.
        textbox_subject_id.Text = (Convert.ToInt32(bl.getlatestid("subject")) + 1).ToString();
    }
    protected void btn_back_Click(object sender, EventArgs e)
    {
        panel_add_subject_grid.Visible = true;
        panel_add_new_subject_edit.Visible = false;
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // The branch depends on how the edit panel was opened: btn_add_new_subject_Click sets
        // insert and the edit_subject command sets update. Any other value saves nothing.
        if (HiddenField_save_type.Value == "insert")
        {
            if (IsValid)
            {
                string subject_name = textbox_subject_name.Text;
                string information = textbox_subject_info.Text;

                Hashtable registration = new Hashtable();
                registration.Add("TABLENAME", "subject");
                registration.Add("COLUMN_NAME", "subject_name, subject_info");
                registration.Add("COLUMN_VALUES", "'" + subject_name.Replace("'", "''") + "', '" + information.Replace("'", "''") + "'");
                int message = bl.registration(registration);
                // Only -1 is treated as failure here; any other return value counts as success.
                if (message == -1)
                {
                    lbl_subject_add_successfully.Text = "System down subject not add successfully.";
                    lbl_subject_add_successfully.ForeColor = System.Drawing.Color.Red;
                    lbl_subject_add_successfully.Font.Bold = true;
                }
                else
                {
                    // The alert script is written straight into the response ahead of the page
                    // output.
                    Response.Write("<script type='text/javascript'>alert('Subject add successfully!');</script>");
                    refresh_add_new_subject();
                    fillgrid();
                    panel_add_new_subject_edit.Visible = false;
                    panel_add_subject_grid.Visible = true;
                }
            }

        }
        else if (HiddenField_save_type.Value == "update")
        {
            if (IsValid)
            {
                string subject_id = HiddenField_subject_id.Value;
                string subject_name = textbox_subject_name.Text;
                string information = textbox_subject_info.Text;

                int subject_id_number;
                // If the hidden value does not parse, TryParse leaves 0, giving the condition
                // subject_id=0.
                int.TryParse(subject_id, out subject_id_number);

                Hashtable update = new Hashtable();
                string updatevalues = "subject_name='" + subject_name.Replace("'", "''") + "', subject_info='" + information.Replace("'", "''") + "'";
                string condition = "subject_id=" + subject_id_number;
                update.Add("TABLENAME", "subject");
                update.Add("UPDATEVALUE", updatevalues);
                update.Add("CONDITION", condition);
                int message = bl.update(update);
                if (message == -1)
                {
                    Response.Write("<script type='text/javascript'>alert('Update not successfully');</script>");
                }
                else
                {
                    Response.Write("<script type='text/javascript'>alert('Update successfully');</script>");
                }
                // The grid is refreshed and the list shown again whether or not the update
                // succeeded.
                fillgrid();
                panel_add_new_subject_edit.Visible = false;
                panel_add_subject_grid.Visible = true;
            }
        }
    }
    
    public void refresh_add_new_subject()
    {
        textbox_subject_id.Text = (Convert.ToInt32(bl.getlatestid("subject")) + 1).ToString();
        textbox_subject_name.Text = "";
        textbox_subject_info.Text = "";
    }
    protected void CustomValidator_unique_subject_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string subject_name = textbox_subject_name.Text;
        // On update the edited subject's id is passed; on insert "0" is passed instead.
        string subject_id = HiddenField_save_type.Value == "update" ? HiddenField_subject_id.Value : "0";
        bool flag = bl.check_unique_subject(subject_name, subject_id);
        // A true result rejects the name and makes IsValid false, so btn_save_Click skips both
        // save branches.
        if (flag == true)
        {
            args.IsValid = false;
        }
    }
}
