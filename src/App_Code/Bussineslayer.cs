/*
 * Runs every SQL statement the site needs against the SQLite database named by the "school"
 * connection string. The private helpers command, select and execute open a new connection for
 * each call, bind the call's extra arguments in order as @p0, @p1 and so on, and dispose the
 * command and connection when done. select returns the rows as a DataTable, and execute returns
 * the number of rows changed, or -1 when SQLite raises an error. The public methods each run one
 * query, and several of them splice a table name passed in by the caller straight into the SQL
 * text.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

/// <summary>
/// The data layer of the site: every page reaches the SQLite database (App_Data/school.db) through it.
/// </summary>
public class Bussineslayer
{
    #region Database
    SqliteCommand command(string query, object[] values)
    {
        SqliteConnection con = new SqliteConnection(ConfigurationManager.ConnectionStrings["school"].ConnectionString);
        SqliteCommand cmd = new SqliteCommand(query, con);
        for (int i = 0; i < values.Length; i++)
        {
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        }
        con.Open();
        return cmd;
    }
    /// <summary>
    /// Fill reads every row before the connection is disposed. No match gives a table with its
    /// columns and zero rows. Unlike execute, errors are not caught here.
    /// </summary>
    DataTable select(string query, params object[] values)
    {
        DataTable dt = new DataTable();
        using (SqliteCommand cmd = command(query, values))
        using (cmd.Connection)
        {
            new SqliteDataAdapter(cmd).Fill(dt);
        }
        return dt;
    }
    /// <summary>
    /// Only SqliteException becomes -1; any other exception propagates. Callers that test for == 1
    /// therefore treat "no row matched" (0) and "error" (-1) the same way.
    /// </summary>
    int execute(string query, params object[] values)
    {
        try
        {
            using (SqliteCommand cmd = command(query, values))
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }
        catch (SqliteException)
        {
            return -1;
        }
    }
    #endregion
    #region Login
    /// <summary>
    /// 0 is the value login_admin returns when no row matches, so any other id counts as signed in.
    /// </summary>
    public bool logged_in(int user_id)
    {
        return user_id != 0;
    }
    /// <summary>
    /// The password must already be in the stored form; the login page passes an MD5 hex string. If
    /// several rows match, the id of the first one is used.
    /// </summary>
    public int login_admin(string username, string password)
    {
        DataTable dt = select("SELECT user_id FROM admin WHERE username=@p0 AND password=@p1", username, password);
        if (dt.Rows.Count == 0)
        {
            return 0;
        }
        return Convert.ToInt32(dt.Rows[0]["user_id"]);
    }
    #endregion
    #region Insert Update Delete
    /// <summary>
    /// The three Hashtable entries are pasted into the SQL as they are, with no parameters.
    /// COLUMN_VALUES must therefore already be written as SQL literals, and a missing key adds
    /// nothing to the text.
    /// </summary>
    public int registration(Hashtable registration)
    {
        return execute("INSERT INTO " + registration["TABLENAME"] + " (" + registration["COLUMN_NAME"] + ") VALUES (" + registration["COLUMN_VALUES"] + ")");
    }
    /// <summary>
    /// UPDATEVALUE becomes the SET clause and CONDITION the WHERE clause, both verbatim.
    /// </summary>
    public int update(Hashtable update)
    {
        return execute("UPDATE " + update["TABLENAME"] + " SET " + update["UPDATEVALUE"] + " WHERE " + update["CONDITION"]);
    }
    public int delete(Hashtable delete)
    {
        return execute("DELETE FROM " + delete["TABLENAME"] + " WHERE " + delete["CONDITION"]);
    }
    /// <summary>
    /// Reads the AUTOINCREMENT counter, which is the last id handed out rather than the next one;
    /// for example, seq 7 returns "7". A table with no sqlite_sequence row yet gives "0".
    /// </summary>
    public string getlatestid(string table)
    {
        DataTable dt = select("SELECT seq FROM sqlite_sequence WHERE name=@p0", table);
        if (dt.Rows.Count == 0)
        {
            return "0";
        }
        return dt.Rows[0]["seq"].ToString();
    }
    #endregion
    #region Settings
    public DataTable fill_account_settings_admin(int user_id)
    {
        return select("SELECT first_name, last_name, email FROM admin WHERE user_id=@p0", user_id);
    }
    /// <summary>
    /// True means the email is taken. The user's own row is excluded, so keeping one's own email
    /// passes.
    /// </summary>
    public bool check_unique_email_account_settings(string email, int user_id, string usertable)
    {
        return select("SELECT user_id FROM " + usertable + " WHERE email=@p0 AND user_id<>@p1", email, user_id).Rows.Count > 0;
    }
    public bool check_current_password(string password, int user_id, string user_type)
    {
        return select("SELECT user_id FROM " + user_type + " WHERE password=@p0 AND user_id=@p1", password, user_id).Rows.Count > 0;
    }
    /// <summary>
    /// True only when exactly one row changed; an unknown user_id or an error gives false.
    /// </summary>
    public bool change_password(string password, int user_id, string user_type)
    {
        return execute("UPDATE " + user_type + " SET password=@p0 WHERE user_id=@p1", password, user_id) == 1;
    }
    /// <summary>
    /// Expects the user row to exist; with no row, Rows[0] throws.
    /// </summary>
    public string get_profile_image(int user_id, string usertable)
    {
        return select("SELECT profile_image FROM " + usertable + " WHERE user_id=@p0", user_id).Rows[0]["profile_image"].ToString();
    }
    public bool chage_profile_image(string path, int user_id, string usertable)
    {
        return execute("UPDATE " + usertable + " SET profile_image=@p0 WHERE user_id=@p1", path, user_id) == 1;
    }
    #endregion
    #region Subject
    public DataTable getsubjectdetail()
    {
        return select("SELECT subject_id, subject_name, subject_info FROM subject WHERE active=1");
    }
    /// <summary>
    /// Unlike the list queries, this does not filter on active, and it throws when the id matches
    /// no row.
    /// </summary>
    public Subject getsubjectdetailbyid_variable(string subject_id)
    {
        DataTable dt = select("SELECT subject_id, subject_name, subject_info FROM subject WHERE subject_id=@p0", subject_id);
        Subject model_subject = new Subject();
        model_subject.subject_id = dt.Rows[0]["subject_id"].ToString();
        model_subject.subject_name = dt.Rows[0]["subject_name"].ToString();
        model_subject.subject_info = dt.Rows[0]["subject_info"].ToString();
        return model_subject;
    }
    /// <summary>
    /// The row with subject_id is excluded, so saving an edit under its own name is not reported as
    /// a duplicate. Inactive subjects never count.
    /// </summary>
    public bool check_unique_subject(string subject_name, string subject_id)
    {
        return select("SELECT subject_id FROM subject WHERE subject_name=@p0 AND active=1 AND subject_id<>@p1", subject_name, subject_id).Rows.Count > 0;
    }
    public DataTable Getsubjectlist()
    {
        return select("SELECT subject_id, subject_name FROM subject WHERE active=1");
    }
    #endregion
    #region Faculty
    /// <summary>
    /// Returns blocked (active 0) faculty as well, unlike the subject queries.
    /// </summary>
    public DataTable getfacultydetail()
    {
        return select("SELECT user_id, first_name, last_name, email, active FROM faculty");
    }
    public DataTable getfacultydetailbyid(string user_id)
    {
        return select("SELECT user_id, fk_subject_id, first_name, last_name, username, email, qualification, gender, profile_image, active FROM faculty WHERE user_id=@p0", user_id);
    }
    /// <summary>
    /// These checks have no user_id exclusion, so an existing user's own row would count as a
    /// clash.
    /// </summary>
    public bool check_unique_faculty_username(string username)
    {
        return select("SELECT user_id FROM faculty WHERE username=@p0", username).Rows.Count > 0;
    }
    public bool check_unique_faculty_email(string email)
    {
        return select("SELECT user_id FROM faculty WHERE email=@p0", email).Rows.Count > 0;
    }
    #endregion
    #region Student
    public DataTable getstudentdetail()
    {
        return select("SELECT user_id, first_name, last_name, email, active FROM users");
    }
    public DataTable getstudentdetailbyid(string user_id)
    {
        return select("SELECT user_id, first_name, last_name, username, email, gender, profile_image, active FROM users WHERE user_id=@p0", user_id);
    }
    #endregion
}
