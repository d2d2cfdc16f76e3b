namespace Cosmetics.Tests;

public class AdminLoginTests
{
    static string NewAdmin()
    {
        var mail = "admin" + Guid.NewGuid().ToString("N")[..8] + "@example.com";
        Db.Exec("insert into userdtls (userid, fname, mail, pass, usertype, userstatus) values ('0', 'Admin', @mail, 'secret', 'Admin', 'Active')", ("mail", mail));
        return mail;
    }

    [Fact]
    public void AnAdminSignsInAndReachesTheDashboard()
    {
        var mail = NewAdmin();
        var b = new Browser().Get("/admin/login.aspx");
        b.Post("Button1", new() { ["txtmail"] = mail, ["txtpass"] = "secret" });
        Assert.EndsWith("/admin/dashboard.aspx", b.Url);
        Assert.Contains(mail, Uri.UnescapeDataString(b.Cookie("admininfo")));
    }

    [Fact]
    public void AWrongPasswordStaysOnTheLoginPageAndOpensNoOtherPage()
    {
        var mail = NewAdmin();
        var b = new Browser().Get("/admin/login.aspx");
        b.Post("Button1", new() { ["txtmail"] = mail, ["txtpass"] = "wrong" });
        Assert.EndsWith("/admin/login.aspx", b.Url);
        Assert.Null(b.Cookie("admininfo"));
        Assert.EndsWith("/admin/login.aspx", b.Get("/admin/dashboard.aspx").Url);
    }
}
