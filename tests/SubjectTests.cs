/*
 * Tests the administrator's subject page: adding, editing, the unique-name check, deleting and
 * paging. Subjects signs in and opens add_subject.aspx. Add opens the new-subject form and saves a
 * name with the info "About " plus that name. Expected ids come from sqlite_sequence because the
 * database is shared across the collection.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class SubjectTests(Site site)
{
    async Task<Browser> Subjects()
    {
        var browser = new Browser(site);
        await browser.SignIn();
        await browser.Get("Administrator/add_subject.aspx");
        return browser;
    }

    async Task<string> Add(Browser browser, string name)
    {
        await browser.Post("btn_add_new_subject", "Add new");
        return await browser.Post("textbox_subject_name", name, "textbox_subject_info", "About " + name, "btn_save", "Save");
    }

    [Fact]
    public async Task Add_two_edit_one_delete_one()
    {
        var browser = await Subjects();
        string next = (int.Parse(site.Sql("SELECT ifnull(max(seq), 0) FROM sqlite_sequence WHERE name='subject'")) + 1).ToString();
        // The new-subject form must show the predicted id. Back then leaves without saving, so
        // that id is still free for Geometry.
        Assert.Contains($"value=\"{next}\"", await browser.Post("btn_add_new_subject", "Add new"));
        await browser.Post("btn_back", "Back");
        Assert.Contains("<td>Geometry</td><td>About Geometry</td>", await Add(browser, "Geometry"));
        // Apostrophes must be stored as typed and shown HTML-encoded as &#39;.
        Assert.Contains("<td>O&#39;Neill&#39;s Latin</td>", await Add(browser, "O'Neill's Latin"));
        Assert.Equal($"{next}|Geometry", site.Sql("SELECT subject_id, subject_name FROM subject WHERE subject_info='About Geometry'"));

        // The Edit link opens the form already filled with the row's name.
        Assert.Contains("value=\"Geometry\"", await browser.Link("<td>Geometry</td>", "Edit"));
        string html = await browser.Post("textbox_subject_name", "Solid geometry", "textbox_subject_info", "Shapes", "btn_save", "Save");
        Assert.Contains($"<td>{next}</td><td>Solid geometry</td><td>Shapes</td>", html);
        await browser.Link("<td>Solid geometry</td>", "Edit");
        // Renaming to another active subject's name is refused.
        Assert.Contains("This subject is already listed.", await browser.Post("textbox_subject_name", "O'Neill's Latin", "textbox_subject_info", "Solids", "btn_save", "Save"));
        // Keeping the subject's own name passes, because the check excludes its own id.
        html = await browser.Post("textbox_subject_name", "Solid geometry", "textbox_subject_info", "Solids", "btn_save", "Save");
        Assert.Contains($"<td>{next}</td><td>Solid geometry</td><td>Solids</td>", html);

        // The row is found by its HTML-encoded text, as it appears in the page.
        await browser.Post(browser.Control("<td>O&#39;Neill&#39;s Latin</td>", "checkbox_delete_subject"), "on", "btn_delete", "Delete");
        Assert.Contains("Deleted Successfully.", browser.html);
        Assert.DoesNotContain("Neill", browser.html);
        Assert.Contains("<td>Solid geometry</td>", browser.html);
        // Deleting keeps the row and sets active to 0. The doubled quotes are SQL escaping.
        Assert.Equal("0", site.Sql("SELECT active FROM subject WHERE subject_name='O''Neill''s Latin'"));
    }

    [Fact]
    public async Task A_listed_name_and_a_delete_with_nothing_ticked_are_refused()
    {
        var browser = await Subjects();
        await Add(browser, "Chemistry");
        // The second add with the same name is refused, and the count below must stay 1.
        string html = await Add(browser, "Chemistry");
        Assert.Contains("This subject is already listed.", html);
        Assert.Equal("1", site.Sql("SELECT count(*) FROM subject WHERE subject_name='Chemistry'"));
        await browser.Post("btn_back", "Back");
        Assert.Contains("Please select a row.", await browser.Post("btn_delete", "Delete"));
    }

    [Fact]
    public async Task Rows_of_the_second_page_are_edited_and_deleted()
    {
        // Eleven more subjects push rows onto the grid's second page.
        for (int i = 0; i < 11; i++)
        {
            site.Sql($"INSERT INTO subject (subject_name, subject_info) VALUES ('Paged {i}', 'Info')");
        }
        var browser = await Subjects();
        // The name is taken from the first row of page 2, the cell that follows the id.
        string name = Regex.Match(await browser.Link("Page$2", "2"), "<td>\\d+</td><td>([^<]*)</td>").Groups[1].Value;
        Assert.Contains($"value=\"{name}\"", await browser.Link($"<td>{name}</td>", "Edit"));
        await browser.Post("btn_back", "Back");
        await browser.Post(browser.Control($"<td>{name}</td>", "checkbox_delete_subject"), "on", "btn_delete", "Delete");
        // The checked row on the current page is deactivated.
        Assert.Equal("0", site.Sql($"SELECT active FROM subject WHERE subject_name='{name}'"));
    }
}
