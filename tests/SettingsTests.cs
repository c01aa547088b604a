/*
 * Tests the administrator's account settings, password change and profile image pages. Most tests
 * add their own administrator through AddAdmin, so changes do not touch the default admin that
 * other tests sign in as. Each check reads both the page's message and the stored value through
 * sqlite3.
 */
using Xunit;

[Collection("site")]
public class SettingsTests(Site site)
{
    [Fact]
    public async Task Account_settings_update_saves_name_and_email()
    {
        site.AddAdmin("account");
        var browser = new Browser(site);
        await browser.SignIn("account");
        Assert.Contains("value=\"account@school.local\"", await browser.Get("Administrator/account_settings.aspx"));
        // The apostrophe in O'Brien checks that a quote is saved and shown intact.
        Assert.Contains("Your data changed successfully.", await browser.Post("TextBox_first_name", "Mary", "TextBox_last_name", "O'Brien", "TextBox_email", "mary@school.local", "Button_update", "Update"));
        Assert.Equal("Mary|O'Brien|mary@school.local", site.Sql("SELECT first_name, last_name, email FROM admin WHERE username='account'"));
        Assert.Contains("value=\"mary@school.local\"", await browser.Get("Administrator/account_settings.aspx"));
        await browser.Post("Button_back", "Back");
        // address is the final URL after redirects, so Back must end on settings.aspx.
        Assert.Equal("/Administrator/settings.aspx", browser.address.AbsolutePath);
    }

    [Fact]
    public async Task Account_settings_refuse_an_email_of_another_admin()
    {
        site.AddAdmin("taken");
        var browser = new Browser(site);
        // The default admin tries to take another admin's email. The uniqueness check excludes
        // only the caller's own row, so this must be refused.
        await browser.SignIn();
        await browser.Get("Administrator/account_settings.aspx");
        string html = await browser.Post("TextBox_email", "taken@school.local", "Button_update", "Update");
        Assert.Contains("This email is already in use.", html);
        Assert.DoesNotContain("Your data changed successfully.", html);
    }

    [Fact]
    public async Task Change_password_then_sign_in_with_it()
    {
        site.AddAdmin("password");
        var browser = new Browser(site);
        await browser.SignIn("password");
        await browser.Get("Administrator/change_password.aspx");
        Assert.Contains("Your password changed successfully!", await browser.Post("TextBox_current_password", "admin123", "TextBox_new_password", "secret7", "TextBox_confirm_new_password", "secret7", "btn_change", "Change"));
        // A fresh Browser has an empty cookie jar, so this is a real new sign-in, and the old
        // password must fail.
        Assert.Contains("Wrong username or password.", await new Browser(site).SignIn("password", "admin123"));
        var again = new Browser(site);
        await again.SignIn("password", "secret7");
        Assert.Equal("/Administrator/admin_home.aspx", again.address.AbsolutePath);
    }

    [Fact]
    public async Task Change_password_refuses_a_wrong_current_a_short_new_and_a_confirm_that_differs()
    {
        site.AddAdmin("refused");
        var browser = new Browser(site);
        await browser.SignIn("refused");
        await browser.Get("Administrator/change_password.aspx");
        // The three cases post one after another on the same page. Each post reuses the form
        // returned by the previous one.
        foreach (var (current, new_password, confirm, message) in new[] {
            ("wrong12", "secret7", "secret7", "Current password is wrong."),
            ("admin123", "abc", "abc", "Password must have at least 6 characters."),
            ("admin123", "secret7", "secret8", "Passwords do not match.") })
        {
            string html = await browser.Post("TextBox_current_password", current, "TextBox_new_password", new_password, "TextBox_confirm_new_password", confirm, "btn_change", "Change");
            Assert.Contains(message, html);
            Assert.DoesNotContain("changed successfully", html);
        }
        // The stored hash must still equal the one AddAdmin wrote, so no refused attempt changed
        // it.
        Assert.Equal("015890C6822E494F0C6406D3B6E758B0", site.Sql("SELECT password FROM admin WHERE username='refused'"));
    }

    [Fact]
    public async Task Upload_a_profile_image()
    {
        string user_id = site.AddAdmin("image");
        var browser = new Browser(site);
        await browser.SignIn("image");
        Assert.Contains("src=\"../images/male.jpg\"", await browser.Get("Administrator/change_profile_image.aspx"));
        // These bytes are posted as the file and later compared with what the site saved.
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
        // The file name's extension is upper case, yet the saved path below is lower case and
        // named after the user_id.
        string html = await browser.Upload("me.PNG", png, "btn_change_profile_image", "Change");
        Assert.Contains("Your profile image changed successfully.", html);
        Assert.Contains($"src=\"../images/administrator_profile_images/{user_id}.png\"", html);
        Assert.Equal($"images/administrator_profile_images/{user_id}.png", site.Sql("SELECT profile_image FROM admin WHERE username='image'"));
        // The file on disk must match the uploaded bytes exactly.
        Assert.Equal(png, File.ReadAllBytes(Path.Combine(site.root, "images", "administrator_profile_images", user_id + ".png")));
    }

    [Fact]
    public async Task Profile_image_refuses_another_type_no_file_and_over_5MB()
    {
        var browser = new Browser(site);
        await browser.SignIn();
        await browser.Get("Administrator/change_profile_image.aspx");
        // Refused by the .gif extension, whatever the content.
        Assert.Contains("Please select a valid file. File allowed only .jpg, .jpeg, .png", await browser.Upload("me.gif", new byte[10], "btn_change_profile_image", "Change"));
        // Post sends no file part, which must produce "Please select a file."
        Assert.Contains("Please select a file.", await browser.Post("btn_change_profile_image", "Change"));
        // 5242881 is 5 × 1024 × 1024 + 1, one byte over the 5 MB limit.
        Assert.Contains("You can upload only 5MB file.", await browser.Upload("big.jpg", new byte[5242881], "btn_change_profile_image", "Change"));
        // None of the refused uploads may change the default admin's image.
        Assert.Equal("images/male.jpg", site.Sql("SELECT profile_image FROM admin WHERE username='admin'"));
    }
}
