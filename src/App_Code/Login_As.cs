using System.Web;

/// <summary>
/// The kind of user signed in to this session: "Administrator", "Faculty" or "Student".
/// </summary>
public class Login_As
{
    /// <summary>
    /// Null until set for the session; pages then redirect to the default page.
    /// </summary>
    public static string login_user_type
    {
        get { return (string)HttpContext.Current.Session["login_user_type"]; }
        set { HttpContext.Current.Session["login_user_type"] = value; }
    }
}
