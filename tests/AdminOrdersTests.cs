// Back office orders and money: bookings, subscriptions (add, approve, collect, check),
// payments, customer bills, SP payouts, suggestions.
namespace Cosmetics.Tests;

/// <summary>
/// Each test seeds users, packages and money rows straight into the database, then works one admin
/// page. It checks both the page and the rows, plus the last WhatsApp message kept for a mobile
/// where one is sent.
/// </summary>
public class AdminOrdersTests
{
    static readonly Random R = new();
    /// <summary>
    /// "9" plus a number from 100000000 to 999999998 gives a ten-digit mobile that starts with 9.
    /// </summary>
    static string Mob() => "9" + R.NextInt64(100000000, 999999999);
    /// <summary>
    /// Prefix plus eight digits, for example Id("u") gives something like "u52719834".
    /// </summary>
    static string Id(string prefix) => prefix + R.Next(10000000, 99999999);
    /// <summary>
    /// Every scalar comes back as text, so counts compare as "0" or "1" and numeric columns as
    /// "900.00". Convert.ToString turns a null or DBNull result into "".
    /// </summary>
    static string Q(string sql, params (string, object)[] args) => Convert.ToString(Db.Scalar(sql, args));
    /// <summary>
    /// Labels show amounts like "₹1000.00"; dropping the sign and the spaces leaves a number
    /// decimal.Parse reads.
    /// </summary>
    static decimal Money(string label) => decimal.Parse(label.Replace("₹", "").Trim());

    /// <summary>
    /// The element's value attribute, or "" when the element or the attribute is missing.
    /// </summary>
    static string Val(Browser b, string id) =>
        b.Element(id)?.GetAttribute("value") ?? "";

    /// <summary>
    /// Each option's value and trimmed text, in page order. A missing select gives an empty list.
    /// </summary>
    static List<(string value, string text)> Options(Browser b, string id) =>
        b.Element(id)?.QuerySelectorAll("option").Select(o => (o.GetAttribute("value"), o.TextContent.Trim())).ToList() ?? new();

    /// <summary>
    /// Creates an Active user whose first name is "Cust" + id, plus one address row keyed by both
    /// userid and mob. The booking form loads that address and pincode when the user is chosen.
    /// </summary>
    static string User(string mob, string pin = "700001", string address = "1 Lake Road")
    {
        var uid = Id("u");
        Db.Exec("insert into userdtls(userid, fname, lname, mob, mail, usertype, userstatus) values (@u, @f, 'Test', @m, @mail, 'User', 'Active')",
            ("u", uid), ("f", "Cust" + uid), ("m", mob), ("mail", uid + "@example.com"));
        Db.Exec("insert into useraddress(userid, mob, uadd, pincode) values (@u, @m, @a, @p)", ("u", uid), ("m", mob), ("a", address), ("p", pin));
        return uid;
    }

    /// <summary>
    /// Creates a package named "Pack" + id. When serviceName is given, it also links one service
    /// under a random service id that exists only in packagetoservice.
    /// </summary>
    static string Package(decimal amount, string serviceName = null)
    {
        var pid = Id("p");
        Db.Exec("insert into packages(packageid, packagename, amount, packagestatus) values (@p, @n, @a, 'Active')", ("p", pid), ("n", "Pack" + pid), ("a", amount));
        if (serviceName != null)
            Db.Exec("insert into packagetoservice(ptosid, packageid, packagename, serviceid, servicename) values (@t, @p, @n, @s, @sn)",
                ("t", Id("t")), ("p", pid), ("n", "Pack" + pid), ("s", Id("s")), ("sn", serviceName));
        return pid;
    }

    /// <summary>
    /// Inserts a subscription paid by Cod with cool 7. Amount and months are stored as given, not
    /// derived from the package price.
    /// </summary>
    static string Subscription(string uid, string mob, string pid, string status, decimal amount = 900, int months = 3)
    {
        var sid = Id("s");
        Db.Exec("insert into subscription(subscriptionid, userid, username, mob, mail, packageid, packagename, duration, amount, paytype, cool, substatus) " +
                "values (@s, @u, @un, @m, 'x@example.com', @p, @pn, @d, @a, 'Cod', 7, @st)",
            ("s", sid), ("u", uid), ("un", "Cust" + uid), ("m", mob), ("p", pid), ("pn", "Pack" + pid), ("d", months), ("a", amount), ("st", status));
        return sid;
    }

    /// <summary>
    /// Seeds a delivery person's collection row: cr is the amount due, dr is 0 and amtstatus is
    /// Pending. This is the shape approval is checked to leave in
    /// ApproveSubscriptionAssignsDeliveryPersonAndNotifies.
    /// </summary>
    static string Collection(string sid, string uid, string mob, string pid, string dboyMob, decimal amount = 900)
    {
        var colid = Id("c");
        Db.Exec("insert into subscriptioncollect(colid, subscriptionid, userid, username, usermob, packageid, packagename, duration, dboyname, dboymob, cr, dr, amtstatus) " +
                "values (@c, @s, @u, @un, @m, @p, @pn, 3, 'Ravi Kumar', @dm, @a, 0, 'Pending')",
            ("c", colid), ("s", sid), ("u", uid), ("un", "Cust" + uid), ("m", mob), ("p", pid), ("pn", "Pack" + pid), ("dm", dboyMob), ("a", amount));
        return colid;
    }

    // ---- bookings ----

    [Fact]
    public void AddBookingFillsAddressListsPackagesAndServicesAndNotifies()
    {
        var mob = Mob();
        // The pincode is 711 plus three digits, so the StartsWith check below tells it apart from
        // User's default 700001.
        var uid = User(mob, "711" + R.Next(100, 999), "22 Park Street");
        var pid = Package(500, "Facial & Spa " + uid);
        // Button1 opens the add form. Each later Post that names a dropdown as its third argument
        // posts the form back from that list, which fills the fields that depend on it.
        var b = Browser.Admin().Get("/admin/allbookings.aspx").Post("Button1");
        b.Post(null, new() { ["drpuser"] = uid }, "drpuser");
        Assert.Equal("22 Park Street", b.Text("txtadd"));
        Assert.StartsWith("711", Val(b, "txtpin"));
        Assert.Contains(Options(b, "drppackage"), o => o.value == pid);

        b.Post(null, new() { ["drppackage"] = pid }, "drppackage");
        // The service list shows names from packagetoservice; Single fails if the name is missing
        // or listed twice.
        var service = Options(b, "drpservice").Single(o => o.text == "Facial & Spa " + uid);
        // Mobile and mail are typed into the form, and the WhatsApp notice goes to that mobile.
        b.Post("Button2", new() { ["drpservice"] = service.value, ["txtmob"] = mob, ["txtmail"] = "a@example.com" });

        Assert.Equal("Pending", Q("select bookingstatus from bookedpackage where userid=@u and packageid=@p and serviceid=@s", ("u", uid), ("p", pid), ("s", service.value)));
        // Saving a booking must also add exactly one taskstatus row for it.
        Assert.Equal("1", Q("select count(*) from taskstatus t join bookedpackage b on b.bookid=t.bookid where b.userid=@u", ("u", uid)));
        // The notice names the package and the service, then goes on with the booking date, which
        // isn't checked.
        Assert.Contains("Your Booking for package : Pack" + pid + " and Service : Facial & Spa " + uid + ", for Date", WhatsApp.Last(mob));
        Assert.Contains("Pack" + pid, b.Html);
    }

    /// <summary>
    /// Seeds a Pending booking for now, with service sv1 and address Old Road. It also adds the
    /// taskstatus row that the add page is checked to create.
    /// </summary>
    static string Booking(string uid, string mob, string pid)
    {
        var bid = Id("b");
        Db.Exec("insert into bookedpackage(bookid, userid, username, mob, email, packageid, packagename, serviceid, servicename, bookfor, useradd, pincode, bookingstatus, bookeddate, bookmonth) " +
                "values (@b, @u, @un, @m, 'b@example.com', @p, @pn, 'sv1', 'Massage', now(), 'Old Road', '700001', 'Pending', now(), extract(month from now()))",
            ("b", bid), ("u", uid), ("un", "Cust" + uid), ("m", mob), ("p", pid), ("pn", "Pack" + pid));
        Db.Exec("insert into taskstatus(bookid, userid) values (@b, @u)", ("b", bid), ("u", uid));
        return bid;
    }

    [Fact]
    public void EditBookingSavesTheChangedAddress()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(400);
        var bid = Booking(uid, mob, pid);
        // The edit form is reached by query string with bookid and userid, not through a list
        // link.
        var b = Browser.Admin().Get($"/admin/allbookings.aspx?exe=edit&bookid={bid}&userid={uid}");
        Assert.Equal("Old Road", b.Text("txtadd"));
        // The package list opens with the booking's own package first.
        Assert.Equal("Pack" + pid, Options(b, "drppackage")[0].text);
        // Four days ahead in yyyy-MM-dd, which is compared with to_char of bookfor in the same
        // form.
        var date = DateTime.Today.AddDays(4).ToString("yyyy-MM-dd");
        b.Post("Button3", new() { ["txtadd"] = "New Road 5", ["txtdate"] = date });
        Assert.Equal("New Road 5", Q("select useradd from bookedpackage where bookid=@b", ("b", bid)));
        Assert.Equal(date, Q("select to_char(bookfor,'YYYY-MM-DD') from bookedpackage where bookid=@b", ("b", bid)));
        // Package and service aren't posted, so they must stay as booked.
        Assert.Equal(pid, Q("select packageid from bookedpackage where bookid=@b", ("b", bid)));
        Assert.Equal("sv1", Q("select serviceid from bookedpackage where bookid=@b", ("b", bid)));
    }

    [Fact]
    public void DeleteBookingRemovesItAndItsTaskStatus()
    {
        var mob = Mob();
        var uid = User(mob);
        var bid = Booking(uid, mob, Package(400));
        // Button4 on the delete page must remove the booking and its taskstatus row together.
        Browser.Admin().Get($"/admin/allbookings.aspx?exe=delete&bookid={bid}&userid={uid}").Post("Button4");
        Assert.Equal("0", Q("select count(*) from bookedpackage where bookid=@b", ("b", bid)));
        Assert.Equal("0", Q("select count(*) from taskstatus where bookid=@b", ("b", bid)));
    }

    [Fact]
    public void UserWithFiveBookingsIsOfferedOnlyHisActiveSubscriptionsPackages()
    {
        var mob = Mob();
        var uid = User(mob);
        var other = Package(100);
        var subscribed = Package(200);
        Subscription(uid, mob, subscribed, "Active");
        // After five bookings of another package, the list is expected to offer only the
        // placeholder "0" and the package of the user's Active subscription.
        for (int i = 0; i < 5; i++) Booking(uid, mob, other);
        var b = Browser.Admin().Get("/admin/allbookings.aspx").Post("Button1");
        b.Post(null, new() { ["drpuser"] = uid }, "drpuser");
        Assert.Equal(new[] { "0", subscribed }, Options(b, "drppackage").Select(o => o.value));
    }

    // ---- subscriptions ----

    [Fact]
    public void AddSubscriptionFillsContactAndPricesPackageTimesMonths()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(250);
        var b = Browser.Admin().Get("/admin/subscription.aspx").Post("Button1");
        b.Post(null, new() { ["drpuser"] = uid }, "drpuser");
        Assert.Equal(mob, Val(b, "txtmob"));
        b.Post(null, new() { ["drppackage"] = pid }, "drppackage");
        // The price is the package amount times the months: 250 × 3 = 750. The box shows it
        // without decimals, and it is stored as 750.00 with status Pending.
        b.Post(null, new() { ["drpduration"] = "3" }, "drpduration");
        Assert.Equal("750", Val(b, "txtamount"));
        b.Post("Button2", new() { ["txtremark"] = "by admin" });
        // Postgres || joins status, duration and amount into one string, for a single comparison.
        Assert.Equal("Pending|3|750.00", Q("select substatus || '|' || duration || '|' || amount from subscription where userid=@u and packageid=@p", ("u", uid), ("p", pid)));
        Assert.Contains("Your Subscription for package : Pack" + pid, WhatsApp.Last(mob));
    }

    [Fact]
    public void EditSubscriptionRepricesOnDurationChange()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(300);
        var sid = Subscription(uid, mob, pid, "Pending", 300, 1);
        var b = Browser.Admin().Get("/admin/subscription.aspx");
        // The list must link to the edit page; the test then opens it directly.
        Assert.Contains($"subscription.aspx?exe=edit&subscriptionid={sid}&userid={uid}", b.Html);
        b.Get($"/admin/subscription.aspx?exe=edit&subscriptionid={sid}&userid={uid}");
        Assert.Equal("300.00", Val(b, "txtamount"));
        b.Post(null, new() { ["drpduration"] = "6" }, "drpduration");
        // 300 × 6 = 1800. This subscription was 300 for one month, equal to the package's 300, so
        // either monthly rate gives this total.
        Assert.Equal("1800", Val(b, "txtamount"));
        b.Post("Button3");
        // Button3 saves the new duration and price and keeps the package.
        Assert.Equal("6|1800.00|" + pid, Q("select duration || '|' || amount || '|' || packageid from subscription where subscriptionid=@s", ("s", sid)));
    }

    [Fact]
    public void DeleteSubscriptionRemovesIt()
    {
        var mob = Mob();
        var uid = User(mob);
        var sid = Subscription(uid, mob, Package(300), "Pending");
        Browser.Admin().Get($"/admin/subscription.aspx?exe=delete&subscriptionid={sid}&userid={uid}").Post("Button4");
        Assert.Equal("0", Q("select count(*) from subscription where subscriptionid=@s", ("s", sid)));
    }

    static (string first, string mob) DeliveryPerson()
    {
        var first = Id("Dboy");
        var mob = Mob();
        Db.ExecInst("insert into dboy(dboyfname, dboylname, dboymob) values (@f, 'Kumar', @m)", ("f", first), ("m", mob));
        // Returns the first name and the mobile, which the approve form and the getdboy lookup
        // match on.
        return (first, mob);
    }

    // Approves through the page: the delivery person's box posted back with the chosen mobile, then Button5.
    static void Approve(string sid, string uid, (string first, string mob) dboy)
    {
        var b = Browser.Admin().Get($"/admin/subscription.aspx?exe=apv&subscriptionid={sid}&userid={uid}");
        b.Post(null, new() { ["txtdboy"] = dboy.first, ["hfdboymob"] = dboy.mob }, "txtdboy");
        // The page fills the box with first and last name joined without a space, and copies the
        // posted hidden mobile into txtdboymob.
        Assert.Equal(dboy.first + "Kumar", Val(b, "txtdboy"));
        Assert.Equal(dboy.mob, Val(b, "txtdboymob"));
        b.Post("Button5", new() { ["drpstatus"] = "Approved", ["txtrmk"] = "ok" });
    }

    [Fact]
    public void GetdboyPageMethodOffersDeliveryPersonsByNameOrMobile()
    {
        var dboy = DeliveryPerson();
        // Any ids will do, because the page is loaded only to see that its script calls
        // PageMethods.getdboy.
        var page = Browser.Admin().Get("/admin/subscription.aspx?exe=apv&subscriptionid=none&userid=none");
        Assert.Contains("PageMethods.getdboy", page.Html);
        // Searches once by the first eight characters in lower case, for example "dboy1234" for
        // "Dboy12345678", and once by the full mobile. Both searches must find the person.
        foreach (var prefix in new[] { dboy.first[..8].ToLower(), dboy.mob })
        {
            var body = new StringContent("{\"prefix\":\"" + prefix + "\"}", System.Text.Encoding.UTF8, "application/json");
            var json = new HttpClient().PostAsync(Browser.Root + "/admin/subscription.aspx/getdboy", body).Result.Content.ReadAsStringAsync().Result;
            // The page method takes a JSON body with a prefix field. Each match must appear as
            // first and last name, the mobile in brackets, then a dash and the mobile again.
            Assert.Contains($"{dboy.first} Kumar ({dboy.mob})-{dboy.mob}", json);
        }
    }

    [Fact]
    public void ApproveSubscriptionAssignsDeliveryPersonAndNotifies()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(300);
        var sid = Subscription(uid, mob, pid, "Pending", 900, 3);
        var dboy = DeliveryPerson();
        Approve(sid, uid, dboy);
        Assert.Equal("Approved", Q("select substatus from subscription where subscriptionid=@s", ("s", sid)));
        // Approval must create the collection row for the chosen delivery person. The row is
        // Pending, its cr equals the subscription's 900, and the name is stored as first + last
        // without a space.
        Assert.Equal("Pending|900.00|" + dboy.first + "Kumar", Q("select amtstatus || '|' || cr || '|' || dboyname from subscriptioncollect where subscriptionid=@s and dboymob=@d", ("s", sid), ("d", dboy.mob)));
        Assert.Contains("Approved", WhatsApp.Last(mob));
    }

    [Fact]
    public void ApprovedListViewShowsSubscriptionWithItsCollection()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(300);
        var sid = Subscription(uid, mob, pid, "Approved");
        var dboyMob = Mob();
        Collection(sid, uid, mob, pid, dboyMob);
        var b = Browser.Admin().Get("/admin/apvsubs.aspx");
        // The approved list links to a view page showing the subscription with its collection's
        // mobile and amount status.
        Assert.Contains($"apvsubs.aspx?exe=view&subscriptionid={sid}&userid={uid}", b.Html);
        b.Get($"/admin/apvsubs.aspx?exe=view&subscriptionid={sid}&userid={uid}");
        Assert.Equal("Pack" + pid, b.Text("lblpackage"));
        Assert.Equal("Approved", b.Text("lblstatus"));
        Assert.Equal(dboyMob, b.Text("lbldboymob"));
        Assert.Equal("Pending", b.Text("lblamtstatus"));
    }

    [Fact]
    public void CashCollectedClosesCollectionRecordsPaymentAndCoolsTheSubscription()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(300);
        var sid = Subscription(uid, mob, pid, "Approved");
        var dboyMob = Mob();
        var colid = Collection(sid, uid, mob, pid, dboyMob, 900);
        var b = Browser.Admin().Get("/admin/subspaycol.aspx");
        // The collection list links to each row by colid and the delivery person's mobile.
        Assert.Contains($"subspaycol.aspx?exe=view&colid={colid}&dboymob={dboyMob}", b.Html);
        b.Get($"/admin/subspaycol.aspx?exe=view&colid={colid}&dboymob={dboyMob}");
        // The amount box is preloaded with the collection's cr.
        Assert.Equal("900.00", Val(b, "txtamount"));
        b.Post("Button2");
        Assert.Equal("Collected", Q("select amtstatus from subscriptioncollect where colid=@c", ("c", colid)));
        Assert.Equal("900.00", Q("select amount from payments where colid=@c", ("c", colid)));
        // The trailing & limits the match to this row's colid parameter. Once collected, the row
        // must leave the list.
        Assert.DoesNotContain($"colid={colid}&", b.Html);
        // After collection, the subscription must be Cooling, start 7 days from today (its cool
        // value) and end 3 months after the start (its duration). age() gives years and months,
        // which are folded into a month count.
        Assert.Equal("Cooling|7|3", Q("select substatus || '|' || (startdate::date - current_date) || '|' || ((extract(year from age(enddate, startdate)) * 12 + extract(month from age(enddate, startdate)))::int) from subscription where subscriptionid=@s", ("s", sid)));
        // The user's account must get a debit of the amount, tied to the subscription through
        // remark2.
        Assert.Equal("900.00", Q("select dr from useraccount where mob=@m and remark2=@s", ("m", mob), ("s", sid)));
    }

    [Fact]
    public void CheckStartsCooledSubscriptionsAndEndsPassedOnes()
    {
        var mob = Mob();
        var uid = User(mob);
        var sid = Subscription(uid, mob, Package(300), "Cooling");
        // The start is put 7 days ahead, so the first check must leave the subscription Cooling.
        Db.Exec("update subscription set startdate=now() + interval '7 days', enddate=now() + interval '3 months' where subscriptionid=@s", ("s", sid));
        string Status() => Q("select substatus from subscription where subscriptionid=@s", ("s", sid));
        var check = Browser.Admin().Get("/admin/checksubscription.aspx");

        check.Post("Button1");
        Assert.Equal("Cooling", Status());
        // With the start an hour past, the next check makes it Active, and a repeated check leaves
        // it Active.
        Db.Exec("update subscription set startdate=now() - interval '1 hour' where subscriptionid=@s", ("s", sid));
        check.Post("Button1");
        Assert.Equal("Active", Status());
        check.Post("Button1");
        Assert.Equal("Active", Status());
        // With the end an hour past, the check must end it as Deactive.
        Db.Exec("update subscription set enddate=now() - interval '1 hour' where subscriptionid=@s", ("s", sid));
        check.Post("Button1");
        Assert.Equal("Deactive", Status());
    }

    // ---- money ----

    [Fact]
    public void PaymentsListShowsUserAndPackageNames()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(300);
        // The payment row holds no names, so the list must look up the user and package names by
        // userid and packageid.
        Db.Exec("insert into payments(userid, mob, packageid, amount, paytype, paydate) values (@u, @m, @p, 321, 'Cod', now())",
            ("u", uid), ("m", mob), ("p", pid));
        var row = Browser.Admin().Get("/admin/payments.aspx").Doc.QuerySelectorAll("tr").FirstOrDefault(r => r.TextContent.Contains(mob));
        Assert.NotNull(row);
        Assert.Contains("Cust" + uid, row.TextContent);
        Assert.Contains("Pack" + pid, row.TextContent);
    }

    [Fact]
    public void CustomerBillCollectedWithTransactionAndTotalsShowCommission()
    {
        var mob = Mob();
        var uid = User(mob);
        var pid = Package(300);
        var ubillid = Id("ub");
        // The bill totals 1000, and 850 of it is the amount column. The page's totals are read
        // first, so the final checks depend only on the change this bill makes.
        Db.Exec("insert into userbilltoadmin(ubillid, bookid, userid, packageid, totamount, amount, paystatus, paytype, paydate) values (@b, 'bk1', @u, @p, 1000, 850, 'Processing', 'Cod', now())",
            ("b", ubillid), ("u", uid), ("p", pid));
        var b = Browser.Admin().Get("/admin/paybilltoadmin.aspx");
        decimal collected = Money(b.Text("lbltotcolamount")), commission = Money(b.Text("lblcom"));
        var link = $"paybilltoadmin.aspx?exe=edit&packageid={pid}&userid={uid}&ubillid={ubillid}";
        Assert.Contains(link, b.Html);
        b.Get("/admin/" + link);
        // lblamount shows the bill's totamount, not its amount.
        Assert.Equal("1000.00", b.Text("lblamount"));
        Assert.Equal(mob, b.Text("lblmob"));
        // Collecting must set paystatus to Admin Collect, store the transaction id and message the
        // user's mobile.
        b.Post("Button2", new() { ["txttransid"] = "TX" + ubillid, ["txtremark"] = "cash" });
        Assert.Equal("Admin Collect|TX" + ubillid, Q("select paystatus || '|' || transid from userbilltoadmin where ubillid=@b", ("b", ubillid)));
        Assert.Contains("successfully Received", WhatsApp.Last(mob));

        // the totals grow by the bill (1000) and by the commission kept from it (1000 - 850)
        Assert.Equal(collected + 1000, Money(b.Text("lbltotcolamount")));
        Assert.Equal(commission + 150, Money(b.Text("lblcom")));
    }

    [Fact]
    public void ProviderBillPaidMovesToPaidAndNotifiesProvider()
    {
        var spmob = Mob();
        var pid = Package(300);
        Db.Exec("insert into serviceprovider(spid, spname, spmob, spstatus) values (@i, @n, @m, 'Active')", ("i", Id("sp")), ("n", "Prov" + spmob), ("m", spmob));
        var spbillid = Id("sb");
        var waiting = Id("sb");
        // Seeds two bills for one provider: one Pending for 640 and one Waiting for 0.
        Db.Exec("insert into spbilltoadmin(spbillid, bookid, userid, packageid, spmob, amount, amtstatus) values (@b, 'bk', 'u', @p, @m, 640, 'Pending'), (@w, 'bk2', 'u', @p, @m, 0, 'Waiting')",
            ("b", spbillid), ("w", waiting), ("p", pid), ("m", spmob));
        var b = Browser.Admin().Get("/admin/paybilltosp.aspx");
        var link = $"paybilltosp.aspx?exe=edit&packageid={pid}&spmob={spmob}&amount=640.00&spbillid={spbillid}";
        // The Pending bill must be listed in lvacbill with a link carrying amount=640.00. The
        // Waiting one must appear in lvacnexttopay, which is checked with a fresh admin browser.
        Assert.True(b.FindInList("lvacbill", x => x.Html.Contains(link)));
        Assert.True(Browser.Admin().Get("/admin/paybilltosp.aspx").FindInList("lvacnexttopay", x => x.Text("div1").Contains(waiting)));
        b.Get("/admin/" + link);
        Assert.Equal("Prov" + spmob, b.Text("lblspna"));
        b.Post("Button2", new() { ["txttransid"] = "UTR" + spbillid, ["txtremark"] = "neft" });
        // Paying must move the bill to Done with the transaction id and message the provider the
        // amount.
        Assert.Equal("Done|UTR" + spbillid, Q("select amtstatus || '|' || transid from spbilltoadmin where spbillid=@b", ("b", spbillid)));
        Assert.Contains("Your total amount of bill ₹640.00", WhatsApp.Last(spmob));
        // The shown total must equal the sum of every Done bill, read after the payment, other
        // tests' rows included.
        Assert.Equal(Convert.ToDecimal(Db.Scalar("select sum(amount) from spbilltoadmin where amtstatus='Done'")), Money(b.Text("lbltotamount")));
    }

    // ---- suggestions ----

    static string Suggestion(string status)
    {
        var sugid = Id("g");
        // Each suggestion gets its own random mobile and the text "Idea " + id to be found by.
        Db.Exec("insert into suggestion(sugid, mob, username, sugdesc, suggstatus) values (@g, @m, 'Cust', @d, @s)",
            ("g", sugid), ("m", Mob()), ("d", "Idea " + sugid), ("s", status));
        return sugid;
    }

    [Fact]
    public void SuggestionsFilterByStatus()
    {
        var solved = Suggestion("Solved");
        // with no Pending suggestion the first list is empty (Mono's ListView once lost the rows bound after it)
        Db.Exec("update suggestion set suggstatus='Processing' where suggstatus='Pending'");
        var b = Browser.Admin().Get("/admin/suggestion.aspx");
        // The page opens on its default list, which must not show the Solved suggestion.
        Assert.DoesNotContain("Idea " + solved, b.Html);
        // After the first entry, the search list must offer Processing, Pending and Solved in that
        // order. Choosing Solved then posts back and lists the suggestion.
        Assert.Equal(new[] { "Processing", "Pending", "Solved" }, Options(b, "drpsearch").Skip(1).Select(o => o.text));
        b.Post(null, new() { ["drpsearch"] = "Solved" }, "drpsearch");
        Assert.Contains("Idea " + solved, b.Html);
    }

    [Fact]
    public void SuggestionShownGetsTheChosenStatus()
    {
        var sugid = Suggestion("Pending");
        var b = Browser.Admin().Get("/admin/suggestion.aspx");
        // The list links to a show page by sugid, and the show page puts the description in
        // txtshow.
        Assert.Contains($"suggestion.aspx?exe=show&sugid={sugid}", b.Html);
        b.Get($"/admin/suggestion.aspx?exe=show&sugid={sugid}");
        Assert.Equal("Idea " + sugid, b.Text("txtshow"));
        // Button1 must store the status chosen in drpstatus.
        b.Post("Button1", new() { ["drpstatus"] = "Solved" });
        Assert.Equal("Solved", Q("select suggstatus from suggestion where sugid=@g", ("g", sugid)));
    }

    [Fact]
    public void SuggestionDeleted()
    {
        var sugid = Suggestion("Pending");
        // Button2 on the delete page must remove the row.
        Browser.Admin().Get($"/admin/suggestion.aspx?exe=delete&sugid={sugid}").Post("Button2");
        Assert.Equal("0", Q("select count(*) from suggestion where sugid=@g", ("g", sugid)));
    }
}
