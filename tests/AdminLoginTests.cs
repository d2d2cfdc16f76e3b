/*
 * Signs an admin in through the login form's Button1. The right password lands on the dashboard
 * and sets an admininfo cookie that holds the mail in URL-encoded form. A wrong password stays on
 * the login page, sets no cookie, and a later dashboard request is sent back to login.
 */
namespace Cosmetics.Tests;

public class AdminLoginTests
{
    [Fact]
    public void AnAdminSignsInAndReachesTheDashboard()
    {
        var mail = Browser.NewAdmin();
        var b = new Browser().Get("/admin/login.aspx");
        b.Post("Button1", new() { ["txtmail"] = mail, ["txtpass"] = "secret" });
        Assert.EndsWith("/admin/dashboard.aspx", b.Url);
        Assert.Contains(mail, Uri.UnescapeDataString(b.Cookie("admininfo")));
    }

    [Fact]
    public void AWrongPasswordStaysOnTheLoginPageAndOpensNoOtherPage()
    {
        var mail = Browser.NewAdmin();
        var b = new Browser().Get("/admin/login.aspx");
        b.Post("Button1", new() { ["txtmail"] = mail, ["txtpass"] = "wrong" });
        Assert.EndsWith("/admin/login.aspx", b.Url);
        Assert.Null(b.Cookie("admininfo"));
        Assert.EndsWith("/admin/login.aspx", b.Get("/admin/dashboard.aspx").Url);
    }
}
