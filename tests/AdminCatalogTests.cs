// Back office catalog: pincodes, categories, services, packages and their services,
// pincodes of packages and of SPs, services of SPs and the dashboard.
namespace Cosmetics.Tests;

/// <summary>
/// Each test signs in with Browser.Admin, works one back-office page through its buttons and checks
/// the stored rows with SQL through One. Names and ids carry random digits, so rows from earlier
/// runs are unlikely to collide with a new run's rows.
/// </summary>
public class AdminCatalogTests
{
    static readonly Random R = new();
    /// <summary>
    /// Builds a decimal string of the given length. The first digit is 1–8, since Next's upper
    /// bound is exclusive, and the other digits are 0–9. For example, Num(6) gives something like
    /// "503917", which fits a six-digit pincode.
    /// </summary>
    static string Num(int digits) => R.Next(1, 9).ToString() + string.Concat(Enumerable.Range(1, digits - 1).Select(_ => R.Next(10)));
    /// <summary>
    /// Prefix plus eight digits, for example Word("T") gives "T41820736".
    /// </summary>
    static string Word(string p) => p + Num(8);

    /// The href of the link `label` in the list row that shows `rowText`.
    static string Link(Browser b, string rowText, string label)
    {
        // Takes the first table row whose text contains rowText anywhere, so rowText must be
        // unique on the page. When no row matches, the exception carries the URL and the full HTML
        // to show what the page held.
        var row = b.Doc.QuerySelectorAll("tr").FirstOrDefault(r => r.TextContent.Contains(rowText))
            ?? throw new Exception("no row " + rowText + " on " + b.Url + "\n" + b.Html);
        // The label must equal the link's trimmed text exactly, and First throws if the row has no
        // such link. The href is returned as written, and the tests pass it straight to
        // Browser.Get.
        return row.QuerySelectorAll("a").First(a => a.TextContent.Trim() == label).GetAttribute("href");
    }

    /// <summary>
    /// Reads what a form control currently holds: the value of an input or textarea, or the value
    /// of a select's selected option (First throws if none is marked selected). Any other element
    /// gives its trimmed text, and a missing id gives null.
    /// </summary>
    static string Field(Browser b, string id) => b.Element(id) switch
    {
        AngleSharp.Html.Dom.IHtmlInputElement i => i.Value,
        AngleSharp.Html.Dom.IHtmlTextAreaElement t => t.Value,
        AngleSharp.Html.Dom.IHtmlSelectElement s => s.Options.First(o => o.IsSelected).Value,
        var e => e?.TextContent.Trim()
    };

    /// <summary>
    /// The boxed result keeps the database type, so counts are compared with 0L or 1L and amounts
    /// with decimals like 599m. A plain int 0 would not equal a boxed long.
    /// </summary>
    static object One(string sql, params (string, object)[] a) => Db.Scalar(sql, a);

    // Add, edit and delete through a page whose form is text fields + drpstatus (pincodes, categories, services).
    static void Crud(string page, string table, string idCol, string nameBox, string nameCol, string statusCol, bool remark)
    {
        // Only the pincode table gets a six-digit number; the other tables get a word like
        // "T12345678". The choice tests the table name, not the page.
        var name = table == "addpincode" ? Num(6) : Word("T");
        // The add form is posted straight from the list page with Button2. The Edit and Delete
        // steps reach their forms through the row's links.
        var b = Browser.Admin().Get("/admin/" + page);
        var add = new Dictionary<string, string> { [nameBox] = name, ["drpstatus"] = "Active" };
        if (remark) add["txtremark"] = "first";
        b.Post("Button2", add);
        Assert.Contains(name, b.Html);
        // Table and column names are interpolated into the SQL, and they come only from the three
        // cases below; values go in as parameters. The id is cast to string, so the id column must
        // be text.
        var id = (string)One($"select {idCol} from {table} where {nameCol}=@n", ("n", name));
        Assert.Equal("Active", One($"select {statusCol} from {table} where {idCol}=@i", ("i", id)));

        b.Get(Link(b, name, "Edit"));
        // The Edit link must reload the stored name into the name box before the update is posted.
        Assert.Equal(name, Field(b, nameBox));
        var upd = new Dictionary<string, string> { [nameBox] = name + "x", ["drpstatus"] = "Deactive" };
        if (remark) upd["txtremark"] = "second";
        b.Post("Button3", upd);
        // The update renames the row to name + "x" and deactivates it. Matching id and new name
        // together means a second row in place of an update would fail the check.
        Assert.Equal("Deactive", One($"select {statusCol} from {table} where {idCol}=@i and {nameCol}=@n", ("i", id), ("n", name + "x")));
        if (remark) Assert.Equal("second", One($"select remark from {table} where {idCol}=@i", ("i", id)));

        // The Delete link is found by the new name, which also shows that the list displays the
        // renamed row.
        b.Get(Link(b, name + "x", "Delete"));
        // The delete page loads the row into its form, so drpstatus still shows the Deactive set
        // by the edit before Button4 removes the row.
        Assert.Equal("Deactive", Field(b, "drpstatus"));
        b.Post("Button4");
        // count(*) comes back as a 64-bit integer, hence 0L. The page must also drop the name from
        // its list.
        Assert.Equal(0L, One($"select count(*) from {table} where {idCol}=@i", ("i", id)));
        Assert.DoesNotContain(name + "x", b.Html);
    }

    /// <summary>
    /// The arguments are page, table, id column, name box, name column, status column and whether
    /// the form has a remark box. Pincodes and services have one; categories don't.
    /// </summary>
    [Fact] public void PincodeIsAddedEditedAndDeleted() => Crud("addpincode.aspx", "addpincode", "pinid", "txtpin", "pincode", "pinstatus", true);
    [Fact] public void BusinessCategoryIsAddedEditedAndDeleted() => Crud("businesscato.aspx", "businesscato", "catoid", "txtcato", "catoname", "catostatus", false);
    [Fact] public void ServiceIsAddedEditedAndDeleted() => Crud("services.aspx", "services", "serviceid", "txtservice", "servicename", "servicestatus", true);

    [Fact]
    public void PincodeListPagesThroughTheDataPager()
    {
        var pins = Enumerable.Range(0, 11).Select(_ => NewPincode()).ToList();
        // The eleven pincodes are inserted straight into the table. The finally block deletes them
        // all with one any(@p) array match, even when an assertion fails.
        try
        {
            var b = Browser.Admin().Get("/admin/addpincode.aspx");
            Assert.DoesNotContain(pins[0], b.Html);
            // GoToPage returns false when the lvacpin pager has no page 2. With eleven fresh rows,
            // the assertions expect pins[0] to fall past the first page and pins[10] to stay off
            // the second.
            Assert.True(b.GoToPage("lvacpin", 2));
            Assert.Contains(pins[0], b.Html);
            Assert.DoesNotContain(pins[10], b.Html);
        }
        finally { Db.Exec("delete from addpincode where pincode = any(@p)", ("p", pins.ToArray())); }
    }

    [Fact]
    public void PackageWithHtmlDescriptionIsAddedEditedAndDeleted()
    {
        var name = Word("Pkg");
        var desc = "<p>Hair <b>and</b> skin</p>";
        var b = Browser.Admin().Get("/admin/package.aspx");
        // The package name box isn't rendered until Button1 opens the add form.
        Assert.Null(b.Doc.QuerySelector("[id$='_txtpackagename']"));
        b.Post("Button1");
        b.Post("Button2", new() { ["txtpackagename"] = name, ["txtamount"] = "499", ["drpstatus"] = "Active", ["txtdesc"] = desc });
        // The description must appear in the list as markup, not escaped text, and be stored
        // exactly as posted.
        Assert.Contains("<b>and</b>", b.Html);
        var id = (string)One("select packageid from packages where packagename=@n and packagestatus='Active' and amount=499", ("n", name));
        Assert.Equal(desc, One("select packagedesc from packages where packageid=@i", ("i", id)));

        b.Get(Link(b, name, "Edit"));
        Assert.Equal(desc, Field(b, "txtdesc"));
        // Only amount and description are posted, so the other fields keep what the edit page
        // loaded. The name therefore stays, and the Delete step still finds the row by it.
        b.Post("Button3", new() { ["txtamount"] = "599", ["txtdesc"] = desc + "<i>new</i>" });
        // amount reads back as a decimal, so the expected value is 599m; a plain 599 would fail.
        Assert.Equal(599m, One("select amount from packages where packageid=@i", ("i", id)));
        Assert.Equal(desc + "<i>new</i>", One("select packagedesc from packages where packageid=@i", ("i", id)));

        b.Get(Link(b, name, "Delete"));
        b.Post("Button4");
        Assert.Equal(0L, One("select count(*) from packages where packageid=@i", ("i", id)));
    }

    /// <summary>
    /// Inserts an Active package priced 100 and returns its id, "p" plus eight digits. This helper
    /// and the next three write rows directly, so a test exercises only the page it targets.
    /// </summary>
    static string NewPackage(string name)
    {
        var id = Word("p");
        Db.Exec("insert into packages(packageid, packagename, amount, packagestatus, packagedesc) values (@i, @n, 100, 'Active', 'd')", ("i", id), ("n", name));
        return id;
    }

    static string NewService(string name)
    {
        var id = Word("s");
        Db.Exec("insert into services(serviceid, servicename, servicestatus, remark) values (@i, @n, 'Active', '')", ("i", id), ("n", name));
        return id;
    }

    /// <summary>
    /// Returns the pincode itself, which is what drppincode takes in the tests below. The random
    /// row id is dropped.
    /// </summary>
    static string NewPincode()
    {
        var pin = Num(6);
        Db.Exec("insert into addpincode(pinid, pincode, pinstatus, remark) values (@i, @p, 'Active', '')", ("i", Word("n")), ("p", pin));
        return pin;
    }

    static (string id, string name, string mob) NewSp()
    {
        // The mobile is "9" plus nine digits, ten digits in all. The tuple's unnamed items take
        // the names id, name and mob from the return type.
        var sp = (Word("sp"), Word("Sp"), "9" + Num(9));
        Db.Exec("insert into serviceprovider(spid, spname, spmob, spstatus) values (@i, @n, @m, 'Active')", ("i", sp.Item1), ("n", sp.Item2), ("m", sp.Item3));
        return sp;
    }

    [Fact]
    public void ServicesAreAssignedToAPackageUpdatedAndRemoved()
    {
        var pname = Word("Pkg");
        var pid = NewPackage(pname);
        string s1 = Word("Svc"), s2 = Word("Svc");
        var sid1 = NewService(s1);
        var sid2 = NewService(s2);

        var b = Browser.Admin().Get("/admin/package.aspx");
        // The package row's Services link opens that package's service page, which names the
        // package in lblpackage.
        b.Get(Link(b, pname, "Services"));
        Assert.Equal(pname, b.Text("lblpackage"));
        b.Post("btnsave", new() { ["drpservice"] = sid1, ["txtremark"] = "r1" });
        Assert.Contains(s1, b.Html);
        // The assignment row must copy both names beside their ids and carry remark r1. The single
        // id found is then used to follow the row through edit and removal.
        var ptosid = (string)One("select ptosid from packagetoservice where packageid=@p and serviceid=@s and servicename=@n and packagename=@pn and remark='r1'",
            ("p", pid), ("s", sid1), ("n", s1), ("pn", pname));

        b.Get(Link(b, s1, "Edit"));
        Assert.Equal("r1", Field(b, "txtremark"));
        // Editing can switch the service, and the stored servicename must follow the new
        // serviceid.
        b.Post("btnupd", new() { ["drpservice"] = sid2, ["txtremark"] = "r2" });
        Assert.Equal(s2, One("select servicename from packagetoservice where ptosid=@i and serviceid=@s and remark='r2'", ("i", ptosid), ("s", sid2)));

        b.Get(Link(b, s2, "Remove"));
        b.Post("btndel");
        Assert.Equal(0L, One("select count(*) from packagetoservice where ptosid=@i", ("i", ptosid)));
        // Once its only service is removed, the page shows its empty-list text.
        Assert.Contains("No services in this package", b.Html);
    }

    [Fact]
    public void PincodesAreAssignedToAPackageEditedAndDeleted()
    {
        var pname = Word("Pkg");
        var pid = NewPackage(pname);
        var pin = NewPincode();

        var b = Browser.Admin().Get("/admin/pintopackage.aspx");
        // This add form is posted directly, with package and pincode chosen by their dropdown
        // values and no Button1 step first.
        b.Post("Button2", new() { ["drppackage"] = pid, ["drppincode"] = pin, ["txtremark"] = "r1" });
        Assert.Contains(pname, b.Html);
        // The row copies the package name alongside the package id and the pincode.
        var id = (string)One("select ptopid from pintopackage where packageid=@p and packagename=@n and pincode=@c", ("p", pid), ("n", pname), ("c", pin));

        b.Get(Link(b, pname, "Edit"));
        b.Post("Button3", new() { ["txtremark"] = "r2" });
        Assert.Equal(1L, One("select count(*) from pintopackage where ptopid=@i and packageid=@p and pincode=@c and remark='r2'", ("i", id), ("p", pid), ("c", pin)));

        b.Get(Link(b, pname, "Delete"));
        b.Post("Button4");
        Assert.Equal(0L, One("select count(*) from pintopackage where ptopid=@i", ("i", id)));
    }

    [Fact]
    public void PincodesAreAssignedToAServiceProviderWithItsMobile()
    {
        var sp = NewSp();
        var pin = NewPincode();

        var b = Browser.Admin().Get("/admin/pintosp.aspx");
        // Here drpsp takes the provider's id. The saved row must copy the provider's name and
        // mobile from serviceprovider.
        b.Post("Button2", new() { ["drpsp"] = sp.id, ["drppincode"] = pin, ["txtremark"] = "r1" });
        Assert.Contains(sp.name, b.Html);
        var id = (string)One("select ptospid from pintosp where spid=@s and spname=@n and spmob=@m and pincode=@c", ("s", sp.id), ("n", sp.name), ("m", sp.mob), ("c", pin));

        b.Get(Link(b, sp.name, "Edit"));
        b.Post("Button3", new() { ["txtremark"] = "r2" });
        Assert.Equal(1L, One("select count(*) from pintosp where ptospid=@i and spmob=@m and pincode=@c and remark='r2'", ("i", id), ("m", sp.mob), ("c", pin)));

        b.Get(Link(b, sp.name, "Delete"));
        b.Post("Button4");
        Assert.Equal(0L, One("select count(*) from pintosp where ptospid=@i", ("i", id)));
    }

    [Fact]
    public void ServicesAreAssignedToAServiceProviderByMobile()
    {
        var sp = NewSp();
        var sname = Word("Svc");
        var sid = NewService(sname);

        var b = Browser.Admin().Get("/admin/servicetosp.aspx");
        // Here drpsp takes the provider's mobile, not its id. The lookup below expects that mobile
        // in the row's spid column, with the provider's name copied beside it.
        b.Post("Button2", new() { ["drpsp"] = sp.mob, ["drpservice"] = sid, ["drpstatus"] = "Active", ["txtremark"] = "r1" });
        Assert.Contains(sname, b.Html);
        var id = (string)One("select stospid from servicetosp where spid=@m and spname=@n and serviceid=@s and servicename=@sn and sstatus='Active'",
            ("m", sp.mob), ("n", sp.name), ("s", sid), ("sn", sname));

        b.Get(Link(b, sname, "Edit"));
        b.Post("Button3", new() { ["drpstatus"] = "Deactive" });
        Assert.Equal(1L, One("select count(*) from servicetosp where stospid=@i and spid=@m and serviceid=@s and sstatus='Deactive'", ("i", id), ("m", sp.mob), ("s", sid)));

        b.Get(Link(b, sname, "Delete"));
        b.Post("Button4");
        Assert.Equal(0L, One("select count(*) from servicetosp where stospid=@i", ("i", id)));
    }

    [Fact]
    public void DashboardShowsCountsAndTheLatestBookingWithNames()
    {
        var fname = Word("U");
        var uid = Word("u");
        // The booking row carries 'other' as username and packagename. Finding fname and pname on
        // the dashboard therefore shows that it looks names up by userid and packageid instead of
        // using the copied columns.
        Db.Exec("insert into userdtls(userid, fname, mob, usertype, userstatus) values (@i, @f, @m, 'User', 'Active')", ("i", uid), ("f", fname), ("m", "9" + Num(9)));
        var pname = Word("Pkg");
        var pid = NewPackage(pname);
        Db.Exec("insert into bookedpackage(bookid, userid, username, packageid, packagename, bookingstatus) values (@b, @u, 'other', @p, 'other', 'Pending')",
            ("b", Word("b")), ("u", uid), ("p", pid));

        // Other tests may add or remove packages while the page loads. The shown total only has to
        // fall between the counts taken just before and just after.
        var before = Convert.ToInt64(One("select count(*) from packages"));
        var b = Browser.Admin().Get("/admin/dashboard.aspx");
        var after = Convert.ToInt64(One("select count(*) from packages"));
        var shown = long.Parse(b.Text("lbltotpackages"));
        Assert.InRange(shown, Math.Min(before, after), Math.Max(before, after));
        // The _divlistview block must list the new user's first name. In _div1, the row holding
        // that name must also show the package name.
        Assert.Contains(fname, b.Doc.QuerySelector("[id$='_divlistview']").TextContent);
        var booking = b.Doc.QuerySelector("[id$='_div1']").QuerySelectorAll("tr").First(r => r.TextContent.Contains(fname));
        Assert.Contains(pname, booking.TextContent);
    }
}
