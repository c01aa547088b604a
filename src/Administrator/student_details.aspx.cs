/*
 * Lists students in a paged grid where each row can be blocked, unblocked or opened in a detail
 * view. The grid's data keys carry each row's user_id and active flag. RowDataBound uses active to
 * label the row's button, and RowCommand uses both keys to flip the flag in the users table or to
 * load that student's details. Two panels alternate, the list and the zoomed detail view, and the
 * back button returns to the list.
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

public partial class Administrator_student_details : System.Web.UI.Page
{
    Bussineslayer bl = new Bussineslayer();
    protected void Page_Load(object sender, EventArgs e)
    {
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
        // The grid is bound only on the first request; each handler that changes data or the page
        // index rebinds it.
        if (!IsPostBack)
        {
            fillgrid();
        }
    }
    public void fillgrid()
    {
        DataTable dt = bl.getstudentdetail();

        gridview_student_detail.DataSource = dt;
        gridview_student_detail.DataBind();
    }
    protected void gridview_student_detail_RowCommand(object sender, GridViewCommandEventArgs e) 
    {
        if (e.CommandName == "block_unblock")
        {
            // CommandArgument is parsed as a row index into DataKeys.
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string student_id = gridview_student_detail.DataKeys[index].Values["user_id"].ToString();
            string block_unblock = gridview_student_detail.DataKeys[index].Values["active"].ToString();
            // The flag is flipped, so 1 becomes 0 and 0 becomes 1; any other value is written back
            // unchanged.
            if (block_unblock == "1")
            {
                block_unblock = "0";
            }
            else if (block_unblock == "0")
            {
                block_unblock = "1";
            }
            Hashtable update = new Hashtable();
            string updatevalues = "active=" + block_unblock;
            string condition = "user_id=" + student_id;
            update.Add("TABLENAME", "users");
            update.Add("UPDATEVALUE", updatevalues);
            update.Add("CONDITION", condition);
            // Only a return of 1 counts as success. On success the grid is rebound, so the button
            // label follows the new flag.
            int returnvalue = bl.update(update);
            if (returnvalue == 1)
            {
                label_success.Text = "Block Successfully";
                label_success.ForeColor = System.Drawing.Color.Green;
                label_success.Font.Bold = true;
                fillgrid();
            }
            else
            {
                label_success.Text = "Block Unsuccessful";
                label_success.ForeColor = System.Drawing.Color.Red;
                label_success.Font.Bold = true;
            }
        }
        else if (e.CommandName == "more_detail")
        {
            int index = Convert.ToInt32(e.CommandArgument.ToString());
            string student_id = gridview_student_detail.DataKeys[index].Values["user_id"].ToString();

            // The detail view shows whatever rows getstudentdetailbyid returns for that user_id.
            DataTable dt = bl.getstudentdetailbyid(student_id);
            detailsview_student_detail_zoom.DataSource = dt;
            detailsview_student_detail_zoom.DataBind();

            panel_student_detail.Visible = false;
            panel_student_detail_zoom.Visible = true;
        }
    }
    protected void gridview_student_detail_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Button btn_block_unBlock = (Button)e.Row.FindControl("btn_block_unblock");
            // The button text follows the stored flag: 1 shows Block and 0 shows Unblock. Other
            // values leave the text as it was.
            string block_unblock = gridview_student_detail.DataKeys[e.Row.RowIndex].Values["active"].ToString();
            if (block_unblock == "1")
            {
                btn_block_unBlock.Text = "Block";
            }
            else if (block_unblock == "0")
            {
                btn_block_unBlock.Text = "Unblock";
            }
        }
    }
    protected void btn_back_Click(object sender, EventArgs e)
    {
        panel_student_detail.Visible = true;
        panel_student_detail_zoom.Visible = false;
    }
    protected void gridview_student_detail_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Setting PageIndex alone does not redisplay the grid, so it is rebound for the new page.
        gridview_student_detail.PageIndex = e.NewPageIndex;
        fillgrid();
    }
}
