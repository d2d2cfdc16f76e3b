/*
 * Drives the customer app's pages through a Browser signed in as a freshly seeded customer, and
 * checks what they show against rows inserted directly with Db. SignedIn creates a user and
 * address under a random mobile, signs in on the startup page and confirms that the userinfo
 * cookie carries that mobile. Each test then seeds bookings, subscriptions, payments, clinics or
 * clinic tests and asserts which of them appear. Some tests also sign in a second customer and ask
 * for that customer's slip, passing their mobile in the query string, and assert the first
 * session's page shows none of their data. Random mobiles and Uniq suffixes keep the rows of one
 * test apart from every other row in the database.
 */
namespace Cosmetics.Tests;

/// Customer app: own services, subscriptions, transactions, suggestions, clinics and their tests, info pages.
public class AppRecordsTests
{
    static readonly Random Rnd = new();
    /// <summary>
    /// Same range as the admin tests: "9" followed by nine digits.
    /// </summary>
    static string Mob() => "9" + Rnd.NextInt64(100000000, 999999999);
    /// <summary>
    /// Appends the first eight hex digits of a new GUID, e.g. "Facial " becomes "Facial 3f2a9c1b".
    /// </summary>
    static string Uniq(string p) => p + Guid.NewGuid().ToString("N")[..8];

    /// A registered customer signed in through the sign-in page.
    static (Browser b, string mob) SignedIn()
    {
        var mob = Mob();
        // The customer's pincode is drawn from 700000 to 799998, a range the clinic tests below
        // don't use.
        var pin = Rnd.Next(700000, 799999).ToString();
        Db.Exec("insert into userdtls (userid, fname, lname, mob, usertype, userstatus, gender) values (@u, 'Asha', 'Roy', @m, 'User', 'Active', 'Female')",
            ("u", "U" + mob), ("m", mob));
        Db.Exec("insert into useraddress (userid, mob, uadd, pincode) values (@u, @m, 'Lake Road 5', @p)", ("u", "U" + mob), ("m", mob), ("p", pin));
        // A fresh Browser, so no earlier cookie affects the sign-in.
        var b = new Browser().Get("/app/startup.aspx");
        b.Post("Button1", new() { ["txtmob"] = mob });
        // userinfo holds &-separated name=value pairs, and the mob= pair must equal the new
        // mobile. First throws when there is no such pair.
        Assert.Equal(mob, b.Cookie("userinfo")?.Split('&').First(v => v.StartsWith("mob=")).Substring(4));
        return (b, mob);
    }

    /// <summary>
    /// Returns the first href that contains the given text. When there is none, it fails with the
    /// URL and the page HTML, so the missing link can be seen.
    /// </summary>
    static string Link(Browser b, string part) =>
        b.Doc.QuerySelectorAll("a").Select(a => a.GetAttribute("href")).FirstOrDefault(h => h != null && h.Contains(part))
        ?? throw new Xunit.Sdk.XunitException("no link with " + part + " on " + b.Url + "\n" + b.Html);

    /// <summary>
    /// The clinic's WhatsApp number defaults to 919812345678 and is used for booking links. Returns
    /// the new sl.
    /// </summary>
    static int Clinic(string name, string pin, string whatsapp = "919812345678") =>
        (int)Db.Scalar("insert into clinic (clinicname, clinicdescription, pincode, clinicaddress, city, whatsapp, status) values (@n, 'Blood tests', @p, 'Main Street 1', 'Puri', @w, 'Active') returning sl",
            ("n", name), ("p", pin), ("w", whatsapp));

    /// <summary>
    /// The offer goes into the discount column, the price the detail page is expected to show.
    /// </summary>
    static int Test(int clinic, string name, string shortName, decimal price = 500, decimal offer = 400) =>
        (int)Db.Scalar("insert into clinictest (clinicid, clinicname, testname, testdescription, testprice, discount, testshort, status) values (@c, 'x', @n, 'Fasting needed', @p, @o, @s, 'Active') returning sl",
            ("c", clinic), ("n", name), ("p", price), ("o", offer), ("s", shortName));

    [Fact]
    public void MyServicesListsPendingBookingsAndOpensTheirSlip()
    {
        var (b, mob) = SignedIn();
        string pending = Uniq("Facial "), done = Uniq("Spa "), bookid = Uniq("B");
        Db.Exec("insert into bookedpackage (bookid, userid, username, mob, packagename, bookfor, useradd, pincode, bookingstatus, bookeddate) values (@id, 'u', 'Asha Roy', @m, @p, '2030-05-06', 'Lake Road 5', '751001', 'Pending', now())",
            ("id", bookid), ("m", mob), ("p", pending));
        // A Delivered booking for the same mobile, which My services must leave out.
        Db.Exec("insert into bookedpackage (bookid, mob, packagename, bookingstatus, bookeddate, bookfor) values (@id, @m, @p, 'Delivered', now(), now())",
            ("id", Uniq("B")), ("m", mob), ("p", done));

        b.Get("/app/myservices.aspx");
        Assert.Contains(pending, b.Html);
        Assert.DoesNotContain(done, b.Html);

        // The slip is opened through the link on the list, which carries the booking id.
        b.Get(Link(b, "serviceslip.aspx?bookid=" + bookid));
        Assert.Equal(pending, b.Text("lblpackagename"));
        Assert.Equal("Pending", b.Text("lblstatus"));
        Assert.Equal("Lake Road 5", b.Text("lbladd"));
        Assert.Equal("751001", b.Text("lblpin"));

        var (_, other) = SignedIn();
        string theirs = Uniq("B");
        Db.Exec("insert into bookedpackage (bookid, mob, packagename, useradd, bookingstatus, bookeddate, bookfor) values (@id, @m, 'Theirs', 'Hill Road 9', 'Pending', now(), now())", ("id", theirs), ("m", other));
        // The second customer's booking is requested with their mobile in the query. The first
        // session must not see their address.
        Assert.DoesNotContain("Hill Road 9", b.Get("serviceslip.aspx?bookid=" + theirs + "&mob=" + other).Html);
    }

    [Fact]
    public void MySubscriptionsListsOnlyActiveOnes()
    {
        var (b, mob) = SignedIn();
        string active = Uniq("Gold "), pending = Uniq("Silver ");
        // The same package data is inserted twice, once Active and once Pending.
        foreach (var (p, s) in new[] { (active, "Active"), (pending, "Pending") })
            Db.Exec("insert into subscription (subscriptionid, mob, packagename, duration, amount, substatus) values (@id, @m, @p, 3, 1500, @s)",
                ("id", Uniq("S")), ("m", mob), ("p", p), ("s", s));

        b.Get("/app/mysubscription.aspx");
        Assert.Contains(active, b.Html);
        Assert.DoesNotContain(pending, b.Html);
    }

    [Fact]
    public void TransactionsListPaymentsAndOpenTheirSlip()
    {
        var (b, mob) = SignedIn();
        string subid = Uniq("S"), package = Uniq("Gold ");
        Db.Exec("insert into subscription (subscriptionid, mob, username, packagename, duration, amount, substatus) values (@id, @m, 'Asha Roy', @p, 3, 1500, 'Active')",
            ("id", subid), ("m", mob), ("p", package));
        // remark2 ties the payment row to the subscription id, and the slip link is keyed by it.
        Db.Exec("insert into useraccount (mob, dr, trandate, remark, remark2) values (@m, 1500.00, '2030-01-02 10:00', 'Subscription', @id)", ("m", mob), ("id", subid));

        b.Get("/app/yourtransaction.aspx");
        b.Get(Link(b, "transactionslip.aspx?remark2=" + subid));
        Assert.Equal(package, b.Text("lblpackagename"));
        Assert.Equal("Asha Roy", b.Text("lblusername"));
        Assert.Equal("1500", b.Text("lblamount"));

        var (_, other) = SignedIn();
        Db.Exec("insert into subscription (subscriptionid, mob, username, packagename, duration, amount, substatus) values (@id, @m, 'Ravi Sen', 'Theirs', 3, 900, 'Active')", ("id", subid + "x"), ("m", other));
        // The same check as for booking slips: another customer's subscription stays hidden even
        // when their mobile is in the query.
        Assert.DoesNotContain("Ravi Sen", b.Get("transactionslip.aspx?remark2=" + subid + "x&mob=" + other).Html);
    }

    [Fact]
    public void SuggestionSentIsStoredWithTheCustomer()
    {
        var (b, mob) = SignedIn();
        var text = Uniq("Please come earlier ");
        b.Get("/app/suggestion.aspx").Post("Button1", new() { ["txtdesc"] = text });
        // The stored username joins the first and last names with no space between them.
        Assert.Equal(1L, Db.Scalar("select count(*) from suggestion where mob=@m and sugdesc=@t and username='AshaRoy'", ("m", mob), ("t", text)));
    }

    [Fact]
    public void ClinicListShowsClinicsAndSearchesByPincode()
    {
        var (b, _) = SignedIn();
        // The near clinic's pin is drawn from the 8xxxxx range and the far one from 9xxxxx, so a
        // pincode search can never match both.
        string near = Uniq("Care Lab "), far = Uniq("City Lab "), pin = Rnd.Next(800000, 899999).ToString();
        var id = Clinic(near, pin);
        Clinic(far, Rnd.Next(900000, 999999).ToString());

        b.Get("/app/ClinicList.aspx");
        Assert.Contains(near, b.Html);
        Assert.Contains(far, b.Html);

        b.Post("btnsearch", new() { ["txtpincode"] = pin });
        Assert.Contains(near, b.Html);
        Assert.DoesNotContain(far, b.Html);
        // Each listed clinic links to its booking page, which shows the clinic's name.
        b.Get(Link(b, "testbookingpage.aspx?id=" + id));
        Assert.Equal(near, b.Text("lbllabname"));
    }

    [Fact]
    public void ClinicTestsAreListedAndSearchedByNameAndShortName()
    {
        var (b, _) = SignedIn();
        var tag = Uniq("");
        var clinic = Clinic(Uniq("Care Lab "), "751001");
        string hb = "Haemoglobin " + tag, lipid = "Lipid profile " + tag;
        Test(clinic, hb, "HB" + tag);
        Test(clinic, lipid, "LP" + tag);
        // A lipid test with the same tag at another clinic must never show on this clinic's page.
        Test(Clinic(Uniq("Other Lab "), "751001"), "Lipid other " + tag, "LO" + tag);

        b.Get("/app/testbookingpage.aspx?id=" + clinic);
        Assert.Contains(hb, b.Html);
        Assert.Contains(lipid, b.Html);
        Assert.DoesNotContain("Lipid other", b.Html);

        // A lower-case search for "lipid" still finds "Lipid profile", but only at this clinic.
        b.Post("btnsearchname", new() { ["txtsearchname"] = "lipid" });
        Assert.Contains(lipid, b.Html);
        Assert.DoesNotContain(hb, b.Html);
        Assert.DoesNotContain("Lipid other", b.Html);

        // The name box is emptied, and the short name is searched in lower case against the stored
        // "HB" prefix.
        b.Post("btnsearch", new() { ["txtsearchname"] = "", ["txtsearchshort"] = "hb" + tag });
        Assert.Contains(hb, b.Html);
        Assert.DoesNotContain(lipid, b.Html);
    }

    [Fact]
    public void TestDetailShowsTheTestAndBooksOnTheClinicsWhatsApp()
    {
        var (b, _) = SignedIn();
        var name = Uniq("Thyroid ");
        // Priced 900 with an offer of 650, booked on the clinic's own WhatsApp number.
        var test = Test(Clinic(Uniq("Care Lab "), "751001", "919811122233"), name, "T3", 900, 650);

        b.Get("/app/testbookingpage.aspx?id=" + Db.Scalar("select clinicid from clinictest where sl=@s", ("s", test)));
        b.Get(Link(b, "testdetail.aspx?id=" + test));
        Assert.Equal(name, b.Text("lbltestname"));
        // The price shown is the offer, 650.00, not the list price.
        Assert.Equal("650.00", b.Text("lblprice"));
        Assert.Equal("Fasting needed", b.Text("lbltestsdescription"));
        var book = Link(b, "https://wa.me/");
        // The booking link opens a wa.me chat with the clinic's number, and its text, once
        // unescaped, names the test.
        Assert.StartsWith("https://wa.me/919811122233?text=", book);
        Assert.Contains(name, Uri.UnescapeDataString(book));
    }

    [Fact]
    public void InfoPagesAnswer()
    {
        var (b, _) = SignedIn();
        // Each page is checked by its first h2 heading.
        foreach (var (page, heading) in new[] { ("cliniclanding", "Clinics"), ("clinics", "Clinics"), ("drugs", "Drugs"), ("medicines", "Medicines"), ("ouruser", "Our users") })
            Assert.Equal(heading, b.Get("/app/" + page + ".aspx").Doc.QuerySelector("h2")?.TextContent.Trim());
    }
}
