/*
 * Checks that only a correct username and password pair signs in, and that every page linked from
 * the admin home and settings pages opens for a signed-in administrator.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class SignInTests(Site site)
{
    [Fact]
    public async Task Only_the_right_pair_signs_in_and_admin_home_links_every_page()
    {
        var browser = new Browser(site);
        // Without a session, an admin page must end up on login.aspx.
        await browser.Get("Administrator/settings.aspx");
        Assert.Equal("/login.aspx", browser.address.AbsolutePath);
        // Empty fields stop at the page's validators before any lookup.
        Assert.Contains("Enter your username.", await browser.SignIn("", ""));
        Assert.Contains("Wrong username or password.", await browser.SignIn("admin", "wrong"));
        Assert.Equal("/login.aspx", browser.address.AbsolutePath);

        await browser.SignIn();
        Assert.Equal("/Administrator/admin_home.aspx", browser.address.AbsolutePath);
        var pages = new List<string>();
        foreach (string page in new[] { "admin_home", "settings" })
        {
            // Every relative href ending in .aspx is opened. Each must contain an h1 and stay
            // under /Administrator/, not be bounced to the login page.
            foreach (Match link in Regex.Matches(await browser.Get($"Administrator/{page}.aspx"), "href=\"(\\w+).aspx\""))
            {
                pages.Add(link.Groups[1].Value);
                Assert.Contains("<h1>", await browser.Get("Administrator/" + link.Groups[1].Value + ".aspx"));
                Assert.StartsWith("/Administrator/", browser.address.AbsolutePath);
            }
        }
        // All the listed pages must be among the links found; extra links are allowed.
        Assert.Superset(new HashSet<string> { "add_subject", "faculty_details", "student_details", "settings", "account_settings", "change_password", "change_profile_image" }, pages.ToHashSet());
    }
}
