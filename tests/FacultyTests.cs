/*
 * Drives the administrator's faculty page through Browser on the shared Site and checks both the
 * returned HTML and the rows that sqlite3 reads back. AddForm signs in, opens the faculty list and
 * presses Add new. Save fills the new-faculty form and presses Save. All tests in the collection
 * share one database, so expected ids are computed from sqlite_sequence and each test uses its own
 * usernames.
 */
using Xunit;

[Collection("site")]
public class FacultyTests(Site site)
{
    async Task<Browser> AddForm()
    {
        var browser = new Browser(site);
        await browser.SignIn();
        await browser.Get("Administrator/faculty_details.aspx");
        await browser.Post("btn_add_new_faculty", "Add new");
        return browser;
    }

    /// <summary>
    /// A null subject_id means the highest active subject id. Passing "0" posts no real subject.
    /// </summary>
    Task<string> Save(Browser browser, string username, string email, string password, string gender = "Male", string subject_id = null)
    {
        return browser.Post("txtbox_first_name", "First " + username, "txtbox_last_name", "Last", "txtbox_username", username, "txtbox_password", password, "txtbox_email", email,
            "DropDownList_subject", subject_id ?? site.Sql("SELECT max(subject_id) FROM subject WHERE active=1"), "dropdownlist_qualification", "Ph.D.", "radiobtnlist_gender", gender, "btn_save", "Save");
    }

    [Fact]
    public async Task Add_two_block_one_see_its_details_delete_one()
    {
        // sqlite3 prints only the last_insert_rowid() result, which becomes the new subject's id.
        string subject_id = site.Sql("INSERT INTO subject (subject_name, subject_info) VALUES ('Physics', 'Forces'); SELECT last_insert_rowid();");
        var browser = await AddForm();
        // The next id is the last AUTOINCREMENT value plus one. ifnull covers a faculty table that
        // has never had an insert, so the form should then show 1; seq 4 would show 5.
        string next = (int.Parse(site.Sql("SELECT ifnull(max(seq), 0) FROM sqlite_sequence WHERE name='faculty'")) + 1).ToString();
        Assert.Contains($"value=\"{next}\"", browser.html);
        Assert.Contains($"<option value=\"{subject_id}\">Physics</option>", browser.html);
        await Save(browser, "kate", "kate@school.local", "secret7", "Female", subject_id);
        await browser.Post("btn_add_new_faculty", "Add new");
        // Uses the defaults, Male and the highest active subject, which is Physics or a later one.
        await Save(browser, "liam", "liam@school.local", "secret7");
        Assert.Contains("<td>kate@school.local</td>", browser.html);
        Assert.Contains("<td>liam@school.local</td>", browser.html);
        // sqlite3 joins columns with "|". The profile image is expected to follow the gender
        // chosen.
        Assert.Equal($"{next}|{subject_id}|Ph.D.|Female|images/female.jpg|1", site.Sql("SELECT user_id, fk_subject_id, qualification, gender, profile_image, active FROM faculty WHERE username='kate'"));
        Assert.Equal("images/male.jpg", site.Sql("SELECT profile_image FROM faculty WHERE username='liam'"));

        // Blocking sets active to 0 and flips the row's button text; the second press restores 1.
        Assert.Contains("value=\"Block\"", browser.Row("kate@school.local"));
        await browser.Post(browser.Control("kate@school.local", "btn_block_unblock"), "Block");
        Assert.Contains("value=\"Unblock\"", browser.Row("kate@school.local"));
        Assert.Equal("0", site.Sql("SELECT active FROM faculty WHERE username='kate'"));
        await browser.Post(browser.Control("kate@school.local", "btn_block_unblock"), "Unblock");
        Assert.Equal("1", site.Sql("SELECT active FROM faculty WHERE username='kate'"));

        // The details page must show the username and qualification but no password field.
        string details = await browser.Link("kate@school.local", "More detail");
        Assert.Contains("<td>kate</td>", details);
        Assert.Contains("<td>Ph.D.</td>", details);
        Assert.DoesNotContain("password", details);
        Assert.Contains("liam@school.local", await browser.Post("btn_back", "Back"));

        // The row's checkbox is posted as "on" along with the Delete button; the row is removed,
        // not just deactivated.
        await browser.Post(browser.Control("liam@school.local", "checkbox_delete"), "on", "btn_delete", "Delete");
        Assert.Contains("Deleted Successfully.", browser.html);
        Assert.DoesNotContain("liam@school.local", browser.html);
        Assert.Equal("0", site.Sql("SELECT count(*) FROM faculty WHERE username='liam'"));
    }

    [Fact]
    public async Task A_taken_username_or_email_a_short_password_no_subject_or_no_row_ticked_are_refused()
    {
        // mona makes the username and email clashes. Biology makes sure an active subject exists
        // for Save's default.
        site.Sql("INSERT INTO subject (subject_name, subject_info) VALUES ('Biology', 'Cells'); INSERT INTO faculty (username, email) VALUES ('mona', 'mona@school.local')");
        var browser = await AddForm();
        Assert.Contains("This username is taken.", await Save(browser, "mona", "new@school.local", "secret7"));
        Assert.Contains("This email is taken.", await Save(browser, "newer", "mona@school.local", "secret7"));
        Assert.Contains("Password must have at least 6 characters.", await Save(browser, "newer", "new@school.local", "abc"));
        // "0" is not an active subject id, and the page must answer with "Select a subject."
        Assert.Contains("Select a subject.", await Save(browser, "newer", "new@school.local", "secret7", subject_id: "0"));
        // None of the refused saves may have inserted a row.
        Assert.Equal("0", site.Sql("SELECT count(*) FROM faculty WHERE username='newer'"));
        await browser.Post("btn_add_new_faculty_back", "Back");
        Assert.Contains("Please select a row.", await browser.Post("btn_delete", "Delete"));
    }
}
