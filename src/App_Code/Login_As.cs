/// <summary>
/// The kind of user that signed in last: "Administrator", "Faculty" or "Student".
/// </summary>
public class Login_As
{
    public static string login_user_type;
}
