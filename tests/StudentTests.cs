/*
 * Adds twelve students so that the student grid spans two pages. It then blocks one student and
 * opens the details of a student on page 2.
 */
using Xunit;

[Collection("site")]
public class StudentTests(Site site)
{
    [Fact]
    public async Task Block_one_student_and_see_another_ones_details_past_the_first_page()
    {
        for (int i = 0; i < 12; i++)
        {
            site.Sql($"INSERT INTO users (first_name, last_name, username, password, email, gender, profile_image) VALUES ('Pupil', '{i}', 'pupil{i}', 'hash', 'pupil{i}@school.local', 'Male', 'images/male.jpg')");
        }
        var browser = new Browser(site);
        await browser.SignIn();
        await browser.Get("Administrator/student_details.aspx");
        // Blocking flips the row's button to Unblock and sets active to 0.
        await browser.Post(browser.Control("pupil0@school.local", "btn_block_unblock"), "Block");
        Assert.Contains("value=\"Unblock\"", browser.Row("pupil0@school.local"));
        Assert.Equal("0", site.Sql("SELECT active FROM users WHERE username='pupil0'"));

        // Page$2 is the pager's postback argument, so Row finds the pager row and Link follows its
        // "2".
        await browser.Link("Page$2", "2");
        string details = await browser.Link("pupil11@school.local", "More detail");
        Assert.Contains("<td>pupil11</td>", details);
        // "hash" is the stored password value, and it must not appear on the details page.
        Assert.DoesNotContain("hash", details);
        Assert.Contains("pupil11@school.local", await browser.Post("btn_back", "Back"));
    }
}
