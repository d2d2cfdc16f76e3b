// Customer app, part 1: sign-in, registration with locate, the master's box, dashboard,
// services, booking and subscribing with a WhatsApp OTP.
using System.Net;
using System.Text.RegularExpressions;

namespace Cosmetics.Tests;

/// <summary>
/// Each test makes its own customer at a new random pincode and its own packages there, so counts
/// on the pages depend only on rows that test inserts. Pages are driven over HTTP through Browser,
/// rows are seeded and read through Db, and OTPs and notices are read back by mobile from
/// WhatsApp.Last.
/// </summary>
public class AppTests
{
    static readonly Random rnd = new();
    /// <summary>
    /// Ten digits: '9' and nine more from 100000000 to 999999998, since NextInt64 excludes its
    /// upper bound; e.g. '9123456789'.
    /// </summary>
    static string Mob() => "9" + rnd.NextInt64(100000000, 999999999).ToString();
    /// <summary>
    /// A six-digit pincode from 800000 to 899998. A new one per test keeps packages seeded by other
    /// tests out of this customer's counts.
    /// </summary>
    static string Pin() => rnd.Next(800000, 899999).ToString();
    /// <summary>
    /// The prefix and ten digits, e.g. Id("u") gives "u4829103746"; every key these tests insert
    /// comes from here.
    /// </summary>
    static string Id(string p) => p + rnd.NextInt64(1000000000, 9999999999).ToString();

    /// A customer with an address at pin; returns the userid.
    static string User(string mob, string pin, string fname = "Tina")
    {
        var uid = Id("u");
        // Last name 'Test' and blood group 'B+' are what the master later shows, e.g. 'MalaTest'
        // for fname 'Mala'.
        Db.Exec("insert into userdtls(userid,fname,lname,mob,mail,gender,usertype,userstatus,pass,bloodgroups) values(@u,@f,'Test',@m,'t@x.in','Female','User','Active','p','B+')",
            ("u", uid), ("f", fname), ("m", mob));
        // Sign-in writes this pincode into the cookie, and it decides which packages the dashboard
        // counts.
        Db.Exec("insert into useraddress(userid,mob,uadd,pincode) values(@u,@m,'12 Lane',@p)", ("u", uid), ("m", mob), ("p", pin));
        return uid;
    }

    /// An active package offered at pin with one service; returns (packageid, name, serviceid).
    static (string id, string name, string sid) Package(string pin, decimal amount = 250)
    {
        var pid = Id("p");
        // The id makes the name unique. The '&' must pass unchanged through the pages and the
        // URL-encoded WhatsApp text for the tests' name comparisons to hold.
        var name = "Pack & Care " + pid;
        var sid = Id("s");
        Db.Exec("insert into packages(packageid,packagename,amount,packagestatus,packagedesc) values(@i,@n,@a,'Active','Care at home')", ("i", pid), ("n", name), ("a", amount));
        // Offers the package at pin. The master test shows that a package linked to another
        // pincode is not counted.
        Db.Exec("insert into pintopackage(ptopid,packageid,packagename,pincode) values(@t,@i,@n,@p)", ("t", Id("t")), ("i", pid), ("n", name), ("p", pin));
        // The package's one service, 'Haircut' under sid, is the service the booking form is
        // expected to offer.
        Db.Exec("insert into packagetoservice(ptosid,packageid,packagename,serviceid,servicename) values(@t,@i,@n,@s,'Haircut')", ("t", Id("t")), ("i", pid), ("n", name), ("s", sid));
        return (pid, name, sid);
    }

    static Browser SignIn(string mob)
    {
        // Loading the page first gives Post its form and hidden fields. The post then follows the
        // redirect: to the dashboard for a known mobile, or to registration for an unknown one.
        var b = new Browser().Get("/app/startup.aspx");
        return b.Post("Button1", new() { ["txtmob"] = mob });
    }

    static string Otp(string mob)
    {
        // The message comes back URL-encoded, so it is decoded before matching.
        var msg = WebUtility.UrlDecode(WhatsApp.Last(mob));
        // Takes the four digits after 'needed : ' or 'OTP, '. From '...OTP, 4821 ...' it gives
        // '4821'; with no match it gives the empty string.
        return Regex.Match(msg, @"(?:needed : |OTP, )(\d{4})").Groups[1].Value;
    }


    /// <summary>
    /// The tests count a control as shown when its element is in the markup at all, found by exact
    /// or suffix id.
    /// </summary>
    static bool Shown(Browser b, string id) => b.Element(id) != null;

    [Fact]
    public void KnownMobileSetsCookieAndOpensDashboard()
    {
        var mob = Mob(); var pin = Pin();
        User(mob, pin);
        var b = SignIn(mob);
        Assert.EndsWith("/app/dashboard.aspx", b.Url);
        // The cookie value is URL-encoded and carries 'mob=' and 'pin=' pairs.
        var cookie = WebUtility.UrlDecode(b.Cookie("userinfo"));
        Assert.Contains("mob=" + mob, cookie);
        Assert.Contains("pin=" + pin, cookie);
        Assert.Null(b.Get("/app/startup.aspx").Cookie("userinfo"));
    }

    [Fact]
    public void UnknownMobileGoesToRegistration()
    {
        var b = SignIn(Mob());
        Assert.EndsWith("/app/registration.aspx", b.Url);
        Assert.Null(b.Cookie("userinfo"));
    }

    [Fact]
    public void RegistrationWithLocateSavesUserAndWelcomes()
    {
        var mob = Mob();
        var b = new Browser().Get("/app/registration.aspx");
        Assert.False(Shown(b, "Button3"));
        b.Post("Button1");                                      // locate: the map box opens
        Assert.True(Shown(b, "Button3"));
        b.Post("Button3");                                      // no position found: nothing filled in
        Assert.Equal("", b.Doc.GetElementById("txtpin").GetAttribute("value") ?? "");
        b.Post("Button1");
        // The hidden coordinate fields are set as the map would set them. The page is expected to
        // fill txtpin and txtadd from them and close the box.
        b.Post("Button3", new() { ["hflang"] = "22.5960", ["hflong"] = "88.2640" });
        Assert.Equal("711101", b.Doc.GetElementById("txtpin").GetAttribute("value"));
        Assert.Contains("Howrah", b.Doc.GetElementById("txtadd").TextContent);
        Assert.False(Shown(b, "Button3"));
        b.Post("Button2", new()
        {
            ["txtfname"] = "Rita", ["txtlname"] = "Roy", ["txtmob"] = mob, ["drpgender"] = "Female",
            ["txtmail"] = "rita@x.in", ["txtpass"] = "pw", ["txtdob"] = "1990-01-02", ["drpbloodgroup"] = "O+", ["drpagegroup"] = "19-35",
        });
        Assert.EndsWith("/app/dashboard.aspx", b.Url);
        Assert.Equal("RitaRoy", b.Text("lblname"));
        Assert.Equal("O+", b.Text("lblbloodgp"));
        Assert.Equal("User", Db.Scalar("select usertype from userdtls where mob=@m", ("m", mob)));
        Assert.Equal("711101", Db.Scalar("select pincode from useraddress where mob=@m", ("m", mob)));
        Assert.Equal("22.5960", ((string)Db.Scalar("select lat from useraddress where mob=@m", ("m", mob))).Trim());
        Assert.Contains("mob=" + mob, WebUtility.UrlDecode(b.Cookie("userinfo")));
        Assert.Contains("Now You are our Friend", WhatsApp.Last(mob));
    }

    [Fact]
    public void MasterAndDashboardShowTheCustomerAndPackagesOfThePincode()
    {
        var mob = Mob(); var pin = Pin();
        User(mob, pin, "Mala");
        var p = Package(pin);
        Package(Pin());                                          // elsewhere: not counted
        // This booking's userid is 'x', not the customer's, yet lblmyservices counts it and its
        // name appears, so these go by mobile.
        Db.Exec("insert into bookedpackage(bookid,userid,mob,packagename,bookingstatus) values(@b,'x',@m,'Old pack','Pending')", ("b", Id("b")), ("m", mob));
        var b = SignIn(mob);
        Assert.Equal("MalaTest", b.Text("lblname"));
        Assert.Equal(mob, b.Text("lblmob"));
        Assert.Equal("B+", b.Text("lblbloodgp"));
        // Only one package is offered at this pincode; the second package, at another pincode, is
        // left out of lbltotservices and lblservices.
        Assert.Equal("1", b.Text("lbltotservices"));
        Assert.Equal("0", b.Text("lbltotsubs"));
        Assert.Equal("1", b.Text("lblmyservices"));
        Assert.Equal("1", b.Text("lblservices"));
        Assert.Contains("servicedetails.aspx?packageid=" + p.id, b.Html);
        Assert.Contains("Old pack", b.Html);
        Assert.False(Shown(b, "dibmodal"));
    }

    [Fact]
    public void PendingBillShowsInMasterAndCashOnDeliveryReachesBackOffice()
    {
        var mob = Mob(); var pin = Pin();
        var uid = User(mob, pin);
        var p = Package(pin);
        var bill = Id("ub");
        // A Pending bill for this customer makes the master open its bill box once the customer
        // signs in.
        Db.Exec("insert into userbilltoadmin(ubillid,bookid,userid,packageid,billby,totamount,amount,paystatus,paydate) values(@i,'b1',@u,@p,'9000000000',480,430,'Pending',now())",
            ("i", bill), ("u", uid), ("p", p.id));
        var b = SignIn(mob);
        Assert.True(Shown(b, "dibmodal"));
        Assert.Equal(p.name, b.Text("lblservicena"));
        Assert.Equal("480.00", b.Text("lblamount"));
        // The master's button, addressed by its full rendered id. Paying this way moves the bill
        // to Processing with paytype 'COD' and closes the box.
        b.Post("ctl00_Button2");
        Assert.False(Shown(b, "dibmodal"));
        Assert.Equal("Processing", Db.Scalar("select paystatus from userbilltoadmin where ubillid=@i", ("i", bill)));
        Assert.Equal("COD", Db.Scalar("select paytype from userbilltoadmin where ubillid=@i", ("i", bill)));
        var admin = Browser.Admin().Get("/admin/paybilltoadmin.aspx");
        Assert.Contains("ubillid=" + bill, admin.Html);
    }

    [Fact]
    public void ServicesLeadToDetailsAndANewCustomerBooks()
    {
        var mob = Mob(); var pin = Pin();
        User(mob, pin);
        var p = Package(pin, 199);
        var b = SignIn(mob).Get("ourservices.aspx");
        Assert.Contains(p.name, b.Html);
        // Follows the link the services page renders instead of building the URL, so that link is
        // what gets checked.
        b.Get(b.Doc.QuerySelector("a[href*='packageid=" + p.id + "']").GetAttribute("href"));
        Assert.Equal(p.name, b.Text("lblservicename"));
        Assert.Equal("199.00", b.Text("lblprice"));
        // With no earlier bookings, the subscribe button is absent and only booking is offered.
        Assert.False(Shown(b, "btsubs"));
        b.Post("btbook");
        Assert.EndsWith("/app/booking.aspx", b.Url);
    }

    [Fact]
    public void AfterFiveBookingsDetailsOfferSubscribingUnlessSubscribed()
    {
        var mob = Mob(); var pin = Pin();
        var uid = User(mob, pin);
        var p = Package(pin); var q = Package(pin);
        // Five completed bookings, tied to the customer by both userid and mobile, make the
        // details page offer subscribing instead of booking.
        for (int i = 0; i < 5; i++)
            Db.Exec("insert into bookedpackage(bookid,userid,mob,packagename,bookingstatus) values(@b,@u,@m,'Old','Complete')", ("b", Id("b")), ("u", uid), ("m", mob));
        // An active subscription to q only; p stays unsubscribed.
        Db.Exec("insert into subscription(subscriptionid,userid,mob,packageid,packagename,duration,amount,substatus) values(@s,@u,@m,@p,@n,3,750,'Active')",
            ("s", Id("sub")), ("u", uid), ("m", mob), ("p", q.id), ("n", q.name));
        var b = SignIn(mob).Get("servicedetails.aspx?packageid=" + p.id);
        Assert.False(Shown(b, "btbook"));
        b.Post("btsubs");
        Assert.EndsWith("/app/subscription.aspx", b.Url);
        b.Get("servicedetails.aspx?packageid=" + q.id);
        Assert.False(Shown(b, "btsubs"));
        b.Post("btbook");
        Assert.EndsWith("/app/booking.aspx", b.Url);
        // Collects the option values of the booking page's package list; '0' is its first option.
        var options = b.Doc.QuerySelectorAll("select[id$='drppackage'] option").Select(o => o.GetAttribute("value")).ToList();
        Assert.Equal(new[] { "0", q.id }, options);             // only the subscribed package
    }

    static Browser BookingToOtp(string mob, string pin, (string id, string name, string sid) p, string date)
    {
        var b = SignIn(mob).Get("booking.aspx");
        // The booking form is expected to carry the signed-in mobile.
        Assert.Equal(mob, b.Doc.QuerySelector("[id$='txtmob']").GetAttribute("value"));
        // With no button and drppackage as the event target, this stands for the package list's
        // auto-postback. The next post relies on it to list the package's services.
        b.Post(null, new() { ["drppackage"] = p.id }, "drppackage");
        // Picks the package's one service and the date. The page moves on to serviceotp.aspx,
        // whose URL carries a query, hence Contains below.
        b.Post("Button1", new() { ["drpservice"] = p.sid, ["txtdate"] = date });
        Assert.Contains("/app/serviceotp.aspx", b.Url);
        Assert.Equal(mob, b.Text("lblmobshow"));
        return b;
    }

    [Fact]
    public void BookingWithWhatsAppOtpMakesAPendingBooking()
    {
        var mob = Mob(); var pin = Pin();
        var uid = User(mob, pin);
        var p = Package(pin);
        // Three days ahead, as yyyy-MM-dd, the form in which bookfor is read back below.
        var date = DateTime.Today.AddDays(3).ToString("yyyy-MM-dd");
        var b = BookingToOtp(mob, pin, p, date);
        Assert.Contains(p.name, WebUtility.UrlDecode(WhatsApp.Last(mob)));
        b.Post("Button1", new() { ["txtotp"] = Otp(mob) });
        Assert.Contains("/app/servicepayment.aspx", b.Url);
        Assert.Equal(p.name, b.Text("lblservicena"));
        b.Post("Button2");
        Assert.EndsWith("/app/success2.aspx", b.Url);
        // Joins the booking's columns with '|' into one string, so a single comparison checks them
        // all.
        var row = Db.Scalar("select packageid||'|'||serviceid||'|'||servicename||'|'||to_char(bookfor,'YYYY-MM-DD')||'|'||bookingstatus||'|'||userid||'|'||pincode from bookedpackage where mob=@m", ("m", mob));
        Assert.Equal(string.Join("|", p.id, p.sid, "Haircut", date, "Pending", uid, pin), row);
        Assert.Contains("Your Booking for package : " + p.name, WhatsApp.Last(mob));
        Assert.Equal("1", b.Text("lblmyservices"));
    }

    [Fact]
    public void BookingWithAWrongOtpGoesBackToBooking()
    {
        var mob = Mob(); var pin = Pin();
        User(mob, pin);
        var p = Package(pin);
        var b = BookingToOtp(mob, pin, p, DateTime.Today.ToString("yyyy-MM-dd"));
        var otp = Otp(mob);
        // Sends '1000' unless the real OTP is '1000', and then '1001', so the code sent is always
        // wrong.
        b.Post("Button1", new() { ["txtotp"] = otp == "1000" ? "1001" : "1000" });
        Assert.EndsWith("/app/booking.aspx", b.Url);

        // no OTP sent: an empty box does not pass, nor does the payment page open
        var q = "?packagename=x&packageid=" + p.id + "&bookfor=2030-01-01&serviceid=" + p.sid + "&servicename=Haircut";
        b.Get("serviceotp.aspx" + q).Post("Button1", new() { ["txtotp"] = "" });
        Assert.EndsWith("/app/booking.aspx", b.Url);
        // Opening the payment page directly, with no OTP passed, also goes back to booking.
        Assert.EndsWith("/app/booking.aspx", b.Get("servicepayment.aspx" + q).Url);
        // count(*) is a bigint, which Npgsql returns as long, so the expected value is 0L.
        Assert.Equal(0L, Db.Scalar("select count(*) from bookedpackage where mob=@m", ("m", mob)));
    }

    static Browser SubscriptionToOtp(string mob, (string id, string name, string sid) p)
    {
        var b = SignIn(mob).Get("subscription.aspx");
        // The same auto-postbacks as in BookingToOtp: package first, then duration.
        b.Post(null, new() { ["drppackage"] = p.id }, "drppackage");
        b.Post(null, new() { ["drpduration"] = "3" }, "drpduration");
        // The amount is the package price times the months. Callers must pass a package of 300,
        // since 300 × 3 gives the 900 asserted here.
        Assert.Equal("900", b.Doc.QuerySelector("[id$='txtamount']").GetAttribute("value"));
        b.Post("Button2", new() { ["txtremark"] = "mornings" });
        Assert.Contains("/app/subsotp.aspx", b.Url);
        // Reaching subsotp.aspx sends the message that Otp's second pattern reads.
        Assert.Contains("OTP, ", WebUtility.UrlDecode(WhatsApp.Last(mob)));
        return b;
    }

    [Fact]
    public void SubscribingWithWhatsAppOtpMakesAPendingSubscription()
    {
        var mob = Mob(); var pin = Pin();
        var uid = User(mob, pin);
        var p = Package(pin, 300);
        var b = SubscriptionToOtp(mob, p);
        b.Post("Button1", new() { ["txtotp"] = Otp(mob) });
        Assert.Contains("/app/subspay.aspx", b.Url);
        b.Get(b.Url.Replace("amount=900", "amount=1"));         // the price is the package's, whatever the address says
        Assert.Equal("900", b.Text("lblamount"));
        Assert.Equal(p.name, b.Text("lblpackagena"));
        b.Post("Button1");
        Assert.EndsWith("/app/success.aspx", b.Url);
        var row = Db.Scalar("select packageid||'|'||duration||'|'||amount||'|'||remark||'|'||substatus||'|'||userid||'|'||cool from subscription where mob=@m", ("m", mob));
        Assert.Equal(string.Join("|", p.id, "3", "900.00", "mornings", "Pending", uid, "7"), row);
        Assert.Contains("Your Subscription for package : " + p.name, WhatsApp.Last(mob));
    }

    [Fact]
    public void SubscribingWithAWrongOtpGoesBack()
    {
        var mob = Mob(); var pin = Pin();
        User(mob, pin);
        var p = Package(pin, 300);
        var b = SubscriptionToOtp(mob, p);
        var otp = Otp(mob);
        b.Post("Button1", new() { ["txtotp"] = otp == "1000" ? "1001" : "1000" });
        Assert.EndsWith("/app/subscription.aspx", b.Url);

        // A query as if the OTP page had been reached without an OTP being sent.
        var q = "?packagename=x&packageid=" + p.id + "&duration=3&amount=900&remark=r";
        b.Get("subsotp.aspx" + q).Post("Button1", new() { ["txtotp"] = "" });
        Assert.EndsWith("/app/subscription.aspx", b.Url);
        Assert.EndsWith("/app/subscription.aspx", b.Get("subspay.aspx" + q).Url);
        // No subscription row may exist for this mobile after the three refusals.
        Assert.Equal(0L, Db.Scalar("select count(*) from subscription where mob=@m", ("m", mob)));
    }
}
