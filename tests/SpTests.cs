// Service provider panel (src/SP): sign-in by mobile and passcode, dashboard, task lists,
// a task's way Pending -> Processing -> Complete -> Delivered and its bill.
namespace Cosmetics.Tests;

/// <summary>
/// Each test makes its own SP with a random mobile and a pincode of '7' and five digits. That lies
/// outside the 800000–899998 range AppTests uses, so the SP's lists hold only bookings the test
/// makes.
/// </summary>
public class SpTests
{
    static readonly Random Rnd = new();
    /// <summary>
    /// n random decimal digits, leading zeros allowed; e.g. Digits(4) may give '0427', used as a
    /// passcode.
    /// </summary>
    static string Digits(int n) => string.Concat(Enumerable.Range(0, n).Select(_ => Rnd.Next(10)));
    static string Mob() => "9" + Digits(9);

    record Sp(string Mob, string Name, string Pass, string Pin, string ServiceId);
    record Customer(string UserId, string Mob, string Name, string PackageId, string Package, string Desc);

    // An active SP (10% commission) with its own pincode and service.
    static Sp NewSp(string status = "Active")
    {
        var sp = new Sp(Mob(), "Sp" + Digits(6), Digits(4), "7" + Digits(5), null);
        // Ids come from the database functions cs_nextpersonid and cs_nextid. The commission is a
        // 10 percent Percentage, which later yields the 450 in the customer's bill.
        Db.Exec("insert into serviceprovider(spid, spname, spmob, spstatus, passcode, commisiontype, commision) values (cs_nextpersonid(), @n, @m, @s, @p, 'Percentage', 10)",
            ("n", sp.Name), ("m", sp.Mob), ("s", status), ("p", sp.Pass));
        // Copies the generated spid, name and mobile from the SP row, found by mobile, into the
        // pincode link.
        Db.Exec("insert into pintosp(ptospid, spid, spname, spmob, pincode) select cs_nextid('pintosp','ptospid'), spid, spname, spmob, @pin from serviceprovider where spmob=@m",
            ("pin", sp.Pin), ("m", sp.Mob));
        var sid = NewService();
        // Links the new service to the SP. Only bookings with this service at the SP's pincode are
        // expected on its lists.
        Db.Exec("insert into servicetosp(stospid, serviceid, servicename, spid, spname, sstatus) values (cs_nextid('servicetosp','stospid'), @sid, 'Service', @m, @n, 'Active')",
            ("sid", sid), ("m", sp.Mob), ("n", sp.Name));
        return sp with { ServiceId = sid };
    }

    /// <summary>
    /// Inserts an active service and returns the id the database assigned. It is also used to make
    /// bookings the SP must not see.
    /// </summary>
    static string NewService() => (string)Db.Scalar("insert into services(serviceid, servicename, servicestatus) values (cs_nextid('services','serviceid'), @n, 'Active') returning serviceid", ("n", "Svc" + Digits(6)));

    // A customer in the SP's pincode (lat "Admin add" when the back office added the address) and a package.
    static Customer NewCustomer(Sp sp, string lat = "22.5726", string lng = "88.3639")
    {
        var mob = Mob();
        var name = "Cu" + Digits(6);
        // The returned Name adds ' Roy', the lname set here, because pages are expected to show
        // the full name.
        var uid = (string)Db.Scalar("insert into userdtls(userid, fname, lname, mob, usertype, userstatus) values (cs_nextpersonid(), @f, 'Roy', @m, 'User', 'Active') returning userid", ("f", name), ("m", mob));
        // lat and long default to a position that the direction link is expected to carry. 'Admin
        // add' in both marks an address the back office entered.
        Db.Exec("insert into useraddress(userid, mob, uadd, pincode, lat, long) values (@u, @m, '12 Park Street', @pin, @lat, @lng)",
            ("u", uid), ("m", mob), ("pin", sp.Pin), ("lat", lat), ("lng", lng));
        var pack = "Pk" + Digits(6);
        var desc = "Full care " + Digits(6);
        // The package costs 500, the amount the SP bills in the delivery test.
        var pid = (string)Db.Scalar("insert into packages(packageid, packagename, amount, packagestatus, packagedesc) values (cs_nextid('packages','packageid'), @n, 500, 'Active', @d) returning packageid", ("n", pack), ("d", desc));
        return new Customer(uid, mob, name + " Roy", pid, pack, desc);
    }

    // A booking as prcbookedpackage makes it: Pending, with its taskstatus row.
    static string Book(Sp sp, Customer c, string serviceId = null, string status = "Pending")
    {
        // Booked for tomorrow at the SP's pincode, with the given status, under the SP's service
        // unless serviceId names another.
        var bid = (string)Db.Scalar(@"insert into bookedpackage(bookid, userid, username, mob, packageid, packagename, serviceid, servicename, bookfor, useradd, pincode, bookingstatus, bookeddate, bookmonth)
            values (cs_nextid('bookedpackage','bookid'), @u, @un, @m, @p, @pn, @s, 'Service', now() + interval '1 day', '12 Park Street', @pin, @st, now(), extract(month from now())::int) returning bookid",
            ("u", c.UserId), ("un", c.Name), ("m", c.Mob), ("p", c.PackageId), ("pn", c.Package), ("s", serviceId ?? sp.ServiceId), ("pin", sp.Pin), ("st", status));
        // The taskstatus row starts with every flag at 0; starting the task sets processing to 1.
        Db.Exec("insert into taskstatus(bookid, userid, processing, complete, delivered) values (@b, @u, 0, 0, 0)", ("b", bid), ("u", c.UserId));
        return bid;
    }

    static Browser SignIn(Sp sp)
    {
        // Sign-in takes two posts: the mobile, which must lead to otp.aspx, then the stored
        // passcode typed as the OTP, which must open the dashboard.
        var b = new Browser().Get("/SP/login.aspx").Post("Button1", new() { ["txtmob"] = sp.Mob });
        Assert.EndsWith("/SP/otp.aspx", b.Url);
        b.Post("Button1", new() { ["txtotp"] = sp.Pass });
        Assert.EndsWith("/SP/dashboard.aspx", b.Url);
        return b;
    }

    /// <summary>
    /// Keeps hrefs that start with page and '?', so only links carrying a query count; e.g.
    /// 'taskdetails.aspx?bookid=…'.
    /// </summary>
    static string[] Links(Browser b, string page) =>
        b.Doc.QuerySelectorAll("a").Select(a => a.GetAttribute("href")).Where(h => h != null && h.StartsWith(page + "?")).ToArray();

    /// <summary>
    /// Links are compared as exact strings, so this field order must match the order the pages use.
    /// </summary>
    static string Q(string bid, Customer c) => "bookid=" + bid + "&userid=" + c.UserId + "&packageid=" + c.PackageId;

    [Fact]
    public void LoginWithActiveMobileSetsCookieAndAsksPasscode()
    {
        var sp = NewSp();
        var b = new Browser().Get("/SP/login.aspx").Post("Button1", new() { ["txtmob"] = sp.Mob });
        Assert.EndsWith("/SP/otp.aspx", b.Url);
        // The spinfo cookie holds just 'mob=' and the mobile, and it is set before the passcode is
        // checked.
        Assert.Equal("mob=" + sp.Mob, b.Cookie("spinfo"));
        Assert.NotNull(b.Doc.GetElementById("txtotp"));
    }

    [Fact]
    public void LoginWithInactiveMobileGoesToErrorPage()
    {
        var b = new Browser().Get("/SP/login.aspx").Post("Button1", new() { ["txtmob"] = NewSp("Deactive").Mob });
        Assert.EndsWith("/SP/error.aspx", b.Url);
        Assert.Null(b.Cookie("spinfo"));
    }

    [Fact]
    public void PasscodeOpensDashboardAndAWrongOneStaysOnOtp()
    {
        var sp = NewSp();
        var b = new Browser().Get("/SP/login.aspx").Post("Button1", new() { ["txtmob"] = sp.Mob });
        // Appending '9' makes five digits, so it never equals the four-digit passcode.
        b.Post("Button1", new() { ["txtotp"] = sp.Pass + "9" });
        Assert.EndsWith("/SP/otp.aspx", b.Url);
        b.Post("Button1", new() { ["txtotp"] = sp.Pass });
        Assert.EndsWith("/SP/dashboard.aspx", b.Url);
    }

    [Fact]
    public void PanelWithoutSignInOrPasscodeOrAfterSignOutGoesToLogin()
    {
        // A browser with no cookie, one with only the mobile step done, and one that signed out
        // must each land on login.
        Assert.EndsWith("/SP/login.aspx", new Browser().Get("/SP/dashboard.aspx").Url);
        var mobileOnly = new Browser().Get("/SP/login.aspx").Post("Button1", new() { ["txtmob"] = NewSp().Mob });
        Assert.EndsWith("/SP/login.aspx", mobileOnly.Get("dashboard.aspx").Url);
        var b = SignIn(NewSp());
        b.Get(b.Doc.QuerySelectorAll("a").First(a => a.TextContent.Trim() == "Sign out").GetAttribute("href"));
        Assert.EndsWith("/SP/login.aspx", b.Get("dashboard.aspx").Url);
    }

    [Fact]
    public void MasterShowsProviderAndItsTaskCounts()
    {
        var sp = NewSp();
        var c = NewCustomer(sp);
        // Four bookings of this SP's pincode and service (two Pending, one Complete, one
        // Delivered) feed the master's three counts below.
        Book(sp, c);
        Book(sp, c);
        Book(sp, c, status: "Complete");
        Book(sp, c, status: "Delivered");
        var b = SignIn(sp);
        Assert.Equal(sp.Name, b.Text("lblspname"));
        Assert.Equal(sp.Mob, b.Text("lblspmob"));
        Assert.Equal("2", b.Text("lbltottask"));
        Assert.Equal("1", b.Text("lblrunning"));
        Assert.Equal("1", b.Text("lblcomptask"));
    }

    [Fact]
    public void DashboardShowsCountsAndFivePendingTasksOfItsPincodeAndService()
    {
        var sp = NewSp();
        var c = NewCustomer(sp);
        // Six Pending bookings. The dashboard is expected to list only five, and the tasks page
        // all six.
        var mine = Enumerable.Range(0, 6).Select(_ => Book(sp, c)).ToList();
        // Same pincode, another service: it must appear in neither list.
        var otherService = Book(sp, c, NewService());
        Book(sp, c, status: "Processing");
        Book(sp, c, status: "Delivered");
        var b = SignIn(sp);
        Assert.Equal("1", b.Text("lbltotdelivered"));
        // The full rendered id picks the dashboard's own running count over the master's label,
        // which the short id also matches.
        Assert.Equal("1", b.Text("ContentPlaceHolder1_lblrunning"));
        var links = Links(b, "taskdetails.aspx");
        Assert.Equal(5, links.Length);
        // Which five are shown is not checked, only that each is one of the six.
        Assert.All(links, l => Assert.Contains(l, mine.Select(id => "taskdetails.aspx?" + Q(id, c))));
        Assert.DoesNotContain("taskdetails.aspx?" + Q(otherService, c), links);
    }

    [Fact]
    public void DashboardChangesThePasscode()
    {
        var sp = NewSp();
        var b = SignIn(sp);
        // The passcode box appears only when the dashboard is opened with exe=pass.
        Assert.Null(b.Doc.QuerySelector("[id$='txtpasscode']"));
        b.Get("dashboard.aspx?exe=pass").Post("Button1", new() { ["txtpasscode"] = "4321" });
        Assert.EndsWith("/SP/dashboard.aspx", b.Url);
        Assert.Equal("4321", Db.Scalar("select passcode from serviceprovider where spmob=@m", ("m", sp.Mob)));
        // SignIn asserts that the dashboard opens, so signing in with the new passcode checks the
        // change end to end.
        SignIn(sp with { Pass = "4321" });
    }

    [Fact]
    public void TasksListsEveryPendingTaskOfItsPincodeAndService()
    {
        var sp = NewSp();
        var c = NewCustomer(sp);
        var mine = Enumerable.Range(0, 6).Select(_ => Book(sp, c)).ToList();
        var otherService = Book(sp, c, NewService());
        Book(sp, c, status: "Processing");
        var links = Links(SignIn(sp).Get("tasks.aspx"), "taskdetails.aspx");
        // Both sides are sorted because the list order is not part of the check.
        Assert.Equal(mine.Select(id => "taskdetails.aspx?" + Q(id, c)).OrderBy(x => x), links.OrderBy(x => x));
    }

    [Fact]
    public void TaskDetailsHidesDirectionForAnAddressAddedByTheBackOffice()
    {
        var sp = NewSp();
        var c = NewCustomer(sp, "Admin add", "Admin add");
        var bid = Book(sp, c);
        // Button3 starts the task. Only then is the call link shown, and for this address the
        // direction must stay hidden.
        var b = SignIn(sp).Get("taskdetails.aspx?" + Q(bid, c)).Post("Button3");
        Assert.NotNull(b.Doc.QuerySelector("a[href='tel:+91" + c.Mob + "']"));
        Assert.Null(b.Doc.QuerySelector("[id$='btdirection']"));
    }

    [Fact]
    public void AnotherProvidersBookingIsNeitherShownNorBilled()
    {
        var other = NewSp();
        var c = NewCustomer(other);
        // Bookings of another SP at its own pincode, with a Waiting bill for the delivered one.
        string pending = Book(other, c), delivered = Book(other, c, status: "Delivered");
        Db.Exec("insert into spbilltoadmin(spbillid, bookid, userid, packageid, spmob, amtstatus) values ('x' || @b, @b, @u, @p, @m, 'Waiting')",
            ("b", delivered), ("u", c.UserId), ("p", c.PackageId), ("m", other.Mob));
        var b = SignIn(NewSp());

        // Opening the other SP's pending task sends this SP back to its task list.
        Assert.EndsWith("/SP/tasks.aspx", b.Get("taskdetails.aspx?" + Q(pending, c)).Url);
        Assert.DoesNotContain(c.Mob, b.Get("viewcompletedtask.aspx?" + Q(delivered, c)).Html);
        // Posting a bill for that booking must leave its bill Waiting and create no customer bill.
        b.Get("success.aspx?" + Q(delivered, c)).Post("Button2", new() { ["txtamount"] = "900" });
        Assert.Equal("Waiting", Db.Scalar("select amtstatus from spbilltoadmin where bookid=@b", ("b", delivered)));
        Assert.Equal(0L, Db.Scalar("select count(*) from userbilltoadmin where bookid=@b", ("b", delivered)));
    }

    [Fact]
    public void TaskGoesFromPendingToDeliveredAndItsBillReachesCustomerAndBackOffice()
    {
        var sp = NewSp();
        var c = NewCustomer(sp);
        var bid = Book(sp, c);
        var b = SignIn(sp).Get("tasks.aspx");
        b.Get(Links(b, "taskdetails.aspx").Single());
        Assert.Equal(c.Package, b.Text("lblpackagena"));
        Assert.Equal(c.Name, b.Text("lbluname"));
        Assert.Equal(c.Mob, b.Text("lblmob"));
        Assert.Equal(sp.Pin, b.Text("lblpin"));
        Assert.Equal("12 Park Street", b.Text("lbladd"));
        Assert.Equal(c.Desc, b.Text("lbltaskdesc"));
        // Before the start there is no complete button and no call link.
        Assert.Null(b.Doc.QuerySelector("[id$='Button4']"));
        Assert.Null(b.Doc.QuerySelector("a[href^='tel:']"));

        // start: Processing, the SP named on the booking, its bill Waiting, the customer told
        b.Post("Button3");
        Assert.EndsWith("taskdetails.aspx?" + Q(bid, c), b.Url);
        Assert.Equal("Processing", Db.Scalar("select bookingstatus from bookedpackage where bookid=@b", ("b", bid)));
        // Starting writes the SP's mobile and name to dboymob and dboyname.
        Assert.Equal(sp.Mob + "|" + sp.Name, Db.Scalar("select dboymob||'|'||dboyname from bookedpackage where bookid=@b", ("b", bid)));
        Assert.Equal(1, Db.Scalar("select processing from taskstatus where bookid=@b", ("b", bid)));
        // Starting also opens the SP's bill for this booking, as Waiting.
        Assert.Equal("Waiting", Db.Scalar("select amtstatus from spbilltoadmin where bookid=@b and userid=@u and packageid=@p and spmob=@m", ("b", bid), ("u", c.UserId), ("p", c.PackageId), ("m", sp.Mob)));
        Assert.Contains("under process", WhatsApp.Last(c.Mob));
        Assert.Null(b.Doc.QuerySelector("[id$='Button3']"));
        Assert.NotNull(b.Doc.QuerySelector("a[href='tel:+91" + c.Mob + "']"));
        // The direction link carries the customer's latitude set in NewCustomer.
        Assert.Contains("22.5726", b.Doc.QuerySelector("[id$='btdirection'] a").GetAttribute("href"));
        Assert.Null(b.Doc.QuerySelector("[id$='Button5']"));
        Assert.Equal("1", b.Text("lblrunning"));
        Assert.Equal(new[] { "taskdetails.aspx?" + Q(bid, c) }, Links(b.Get("runningtask.aspx"), "taskdetails.aspx"));

        // complete
        b.Get("taskdetails.aspx?" + Q(bid, c)).Post("Button4");
        Assert.Equal("Complete", Db.Scalar("select bookingstatus from bookedpackage where bookid=@b", ("b", bid)));
        Assert.Contains("Completed", WhatsApp.Last(c.Mob));
        Assert.Null(b.Doc.QuerySelector("[id$='Button4']"));

        // deliver, then the bill
        b.Post("Button5");
        Assert.EndsWith("success.aspx?" + Q(bid, c), b.Url);
        Assert.Equal("Delivered", Db.Scalar("select bookingstatus from bookedpackage where bookid=@b", ("b", bid)));
        Assert.Contains("Delivered", WhatsApp.Last(c.Mob));
        // Billing 500 removes the amount box and sends the customer a message with the amount.
        b.Post("Button2", new() { ["txtamount"] = "500" });
        Assert.Null(b.Doc.QuerySelector("[id$='txtamount']"));
        Assert.Contains("500", WhatsApp.Last(c.Mob));
        Assert.Equal("Pending|500.00", Db.Scalar("select amtstatus||'|'||amount from spbilltoadmin where bookid=@b and userid=@u", ("b", bid), ("u", c.UserId)));
        // The customer's bill totals 500 and its amount is 450, which is 500 less the SP's 10
        // percent commission; it is billed by the SP's mobile.
        Assert.Equal("Pending|500.00|450.00|" + sp.Mob, Db.Scalar("select paystatus||'|'||totamount||'|'||amount||'|'||billby from userbilltoadmin where bookid=@b and userid=@u and packageid=@p", ("b", bid), ("u", c.UserId), ("p", c.PackageId)));

        // completed list and its view
        var view = Links(b.Get("completedtask.aspx"), "viewcompletedtask.aspx");
        Assert.Equal("viewcompletedtask.aspx?" + Q(bid, c), Assert.Single(view));
        b.Get(view[0]);
        Assert.Equal("Delivered", b.Text("lblstatus"));
        Assert.Equal(c.Package, b.Text("lbltaskna"));
        Assert.Equal(c.Name, b.Text("lbluserna"));
        Assert.Equal(c.Mob, b.Text("lblmob"));

        // the back office's payouts list the bill as Pending
        var billid = (string)Db.Scalar("select spbillid from spbilltoadmin where bookid=@b and userid=@u", ("b", bid), ("u", c.UserId));
        var admin = Browser.Admin().Get("/admin/paybilltosp.aspx");
        // Finds the payouts table row that links to this bill.
        AngleSharp.Dom.IElement Row(Browser x) => x.Doc.QuerySelectorAll("tr").FirstOrDefault(tr => tr.QuerySelector("a[href*='spbillid=" + billid + "']") != null);
        // FindInList pages through lvacbill's pager until the row appears, and the test fails with
        // this message if no page has it.
        Assert.True(admin.FindInList("lvacbill", x => Row(x) != null), "bill " + billid + " not among the admin's pending payouts");
        Assert.Contains("500", Row(admin).TextContent);
        Assert.Contains(sp.Name, Row(admin).TextContent);
    }
}
