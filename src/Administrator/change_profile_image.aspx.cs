/*
 * Shows the administrator's current profile image and replaces it with an uploaded file. Page_Load
 * checks the login and the role, then sets the image from the stored path on every request,
 * including postbacks. The upload handler checks that a file was chosen, that its extension is
 * allowed and that it fits the size limit. It then saves the file under the user id as its name,
 * stores the relative path through bl.chage_profile_image and points the image at the new file.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

public partial class Administrator_change_profile_image : System.Web.UI.Page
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
        #region Change Profile Image Page Load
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
        #region Fill profile image
        int user_id = Convert.ToInt32(Session["user_id"]);
        string usertable = "admin";
        string image = bl.get_profile_image(user_id, usertable);

        // Stored paths are relative to the site root, so "../" is prefixed to reach them from the
        // Administrator folder.
        Image_profile_image.ImageUrl = "../" + image;
        #endregion
    }
    protected void btn_back_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Administrator/settings.aspx");
    }
    protected void btn_change_profile_image_Click(object sender, EventArgs e)
    {
        if (FileUpload_profile_image.HasFile)
        {
            string[] validFileTypes = { ".jpg", ".jpeg", ".png" };
            // The extension is lowercased before the check, so photo.JPG is accepted as .jpg.
            string ext = Path.GetExtension(FileUpload_profile_image.FileName).ToLower();
            if (validFileTypes.Contains(ext))
            {
                int fileSize = FileUpload_profile_image.PostedFile.ContentLength;
                // 5242880 bytes is 5 × 1024 × 1024, the 5MB limit named in the message.
                if (fileSize > 5242880)
                {
                    Label_file_upload.Text = "You can upload only 5MB file.";
                    Label_file_upload.ForeColor = System.Drawing.Color.Red;
                    Label_file_upload.Font.Bold = true;
                    return;
                }
                // Naming the file after the user id keeps one file per user and extension. For
                // example, user 7 uploading me.PNG gets images/administrator_profile_images/7.png.
                string fileName = Convert.ToInt32(Session["user_id"]).ToString();
                string path = "images/administrator_profile_images/" + fileName + ext;

                // Any existing file with the same name is removed first; File.Delete does not
                // throw when that file is absent.
                File.Delete(Server.MapPath("~/images/administrator_profile_images/") + fileName + ext);
                FileUpload_profile_image.SaveAs(Server.MapPath("~/images/administrator_profile_images/") + fileName + ext);

                int user_id = Convert.ToInt32(Session["user_id"]);
                string usertable = "admin";
                bool flag = bl.chage_profile_image(path, user_id, usertable);
                if (flag == true)
                {
                    Label_file_upload.Text = "Your profile image changed successfully.";
                    Label_file_upload.ForeColor = System.Drawing.Color.Green;
                    Label_file_upload.Font.Bold = true;
                    // Page_Load already set the old path on this postback, so the new path is
                    // assigned here to show the upload at once.
                    Image_profile_image.ImageUrl = "../" + path;
                }
                else
                {
                    Label_file_upload.Text = "System down your profile image not changed successfully.";
                    Label_file_upload.ForeColor = System.Drawing.Color.Red;
                    Label_file_upload.Font.Bold = true;
                }
            }
            else
            {
                string allowext = null;
                foreach (string s in validFileTypes)
                {
                    allowext = allowext + s + ", ";
                }
                // The loop leaves a trailing comma and space, which is cut off to give .jpg,
                // .jpeg, .png.
                allowext = allowext.Substring(0, allowext.Length - 2);
                Label_file_upload.Text = "Please select a valid file. File allowed only " + allowext;
                Label_file_upload.ForeColor = System.Drawing.Color.Red;
                Label_file_upload.Font.Bold = true;
            }
        }
        else
        {
            Label_file_upload.Text = "Please select a file.";
            Label_file_upload.ForeColor = System.Drawing.Color.Red;
            Label_file_upload.Font.Bold = true;
        }
    }
}
