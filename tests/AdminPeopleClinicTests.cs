// Back office: service providers (WhatsApp OTP, document uploads), users (photo, welcome),
// clinics, the test master and the tests of a clinic, each through its page.
using System.Text.RegularExpressions;

namespace Cosmetics.Tests;

public class AdminPeopleClinicTests
{
    /// <summary>
    /// One Random is shared by every helper, so mobiles, tags and ids differ between tests and
    /// between runs; only the draw keeps them apart.
    /// </summary>
    static readonly Random Rnd = new();
    /// <summary>
    /// Next excludes its upper bound, so this is "9" plus nine digits from 100000000 to 999999998,
    /// e.g. "9" + 123456789 gives the ten-digit "9123456789".
    /// </summary>
    static string Mob() => "9" + Rnd.Next(100000000, 999999999);
    /// <summary>
    /// "t" plus eight digits, e.g. "t12345678". It serves as a name, a short name or a search term
    /// that no other row is likely to contain.
    /// </summary>
    static string Tag() => "t" + Rnd.Next(10000000, 99999999);
    /// <summary>
    /// Resolves a site path against the web project: four folders up from the test output
    /// directory, then into src. Callers pass photo[1..] because Path.Combine discards the base
    /// when the second part starts with a slash.
    /// </summary>
    static string Web(string path) => Path.Combine(AppContext.BaseDirectory, "../../../../src", path);
    /// <summary>
    /// Returns the first column of the first row as a trimmed string, so comparisons ignore spaces
    /// stored around the value.
    /// </summary>
    static string Str(string sql, params (string, object)[] args) => Convert.ToString(Db.Scalar(sql, args))?.Trim();
    /// <summary>
    /// Turns alternating name and value arguments into form fields, e.g. V("a", "1", "b", "2")
    /// gives a=1 and b=2. A repeated name keeps its last value, and an odd count throws when it
    /// reads the missing value.
    /// </summary>
    static Dictionary<string, string> V(params string[] kv)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
        return d;
    }

    // an active pincode and business category for the forms' drop-downs
    static (string pin, string catoid, string catoname) Setup()
    {
        // A six-digit pincode, a "c"-prefixed id and a tag used as the category name. The same id
        // keys both the pincode row and the category row.
        string pin = Rnd.Next(100000, 999999).ToString(), catoid = "c" + Rnd.Next(1000000, 9999999), cato = Tag();
        Db.Exec("insert into addpincode(pinid, pincode, pinstatus) values (@id, @pin, 'Active')", ("id", catoid), ("pin", pin));
        Db.Exec("insert into businesscato(catoid, catoname, catostatus) values (@id, @n, 'Active')", ("id", catoid), ("n", cato));
        return (pin, catoid, cato);
    }

    /// <summary>
    /// Posts Button1 to open the add form, then Button2 with every provider field and a three-byte
    /// file under upprovider. The callers expect this to end at the OTP box, with nothing stored
    /// until the code is posted to Button5.
    /// </summary>
    static Browser ProviderForm(string mob, string name, string pin, string catoid, string file)
    {
        var b = Browser.Admin().Get("/admin/serviceprovider.aspx").Post("Button1");
        return b.Post("Button2", V("drpbusinesscato", catoid, "txtproviderna", name, "txtmob", mob, "txtmail", name + "@x.in",
                "drppincode", pin, "txtadd", "1 Road", "txtpasscode", "4321", "drpcomtype", "Percentage", "txtcommission", "10", "drpuserstatus", "Active"),
            files: new() { ["upprovider"] = (file, new byte[] { 1, 2, 3 }) });
    }

    /// A drop-down's option texts, the selected one marked with *.
    static string Options(Browser b, string id) =>
        string.Join("|", b.Element(id).QuerySelectorAll("option").Select(o => (o.HasAttribute("selected") ? "*" : "") + o.TextContent));

    /// <summary>
    /// Reads the last WhatsApp message sent to the bare mobile and takes the four digits at its
    /// end, ignoring trailing spaces. If there is no match, Groups[1].Value is an empty string.
    /// </summary>
    static string Otp(string mob) => Regex.Match(WhatsApp.Last(mob), @"(\d{4})\s*$").Groups[1].Value;

    [Fact]
    public void ProviderIsAddedWithTheRightOtpAndItsPhoto()
    {
        var (pin, catoid, cato) = Setup();
        string mob = Mob(), name = Tag(), file = "sp" + mob + ".jpg";
        var b = ProviderForm(mob, name, pin, catoid, file);
        // The selector matches any id that ends in Button5, so a prefix the page adds to the id
        // doesn't matter. The OTP box must be present before the code is posted.
        Assert.NotNull(b.Doc.QuerySelector("[id$='Button5']"));
        // Only posting the right code leads to the provider row checked below.
        b.Post("Button5", V("txtotp", Otp(mob)));

        Assert.EndsWith("/admin/serviceprovider.aspx", b.Url);
        Assert.Equal(name, Str("select spname from serviceprovider where spmob=@m", ("m", mob)));
        Assert.Equal(cato, Str("select catoname from serviceprovider where spmob=@m", ("m", mob)));
        Assert.Equal(pin, Str("select sppin from serviceprovider where spmob=@m", ("m", mob)));
        Assert.Equal("Active", Str("select spstatus from serviceprovider where spmob=@m", ("m", mob)));
        var photo = Str("select sphoto from serviceprovider where spmob=@m", ("m", mob));
        // The stored path is the provider photo folder, then 32 lowercase hex digits, an
        // underscore and the uploaded file name unchanged.
        Assert.Matches("^/admin/photo/SP/Sppic/[0-9a-f]{32}_" + file + "$", photo);
        // Dropping the leading slash lets Web find the saved upload under src.
        Assert.True(File.Exists(Web(photo[1..])));
        // The provider's address row is keyed by its spid in the userid column and must carry the
        // chosen pincode.
        Assert.Equal(pin, Str("select a.pincode from useraddress a join serviceprovider s on s.spid=a.userid where s.spmob=@m", ("m", mob)));
        // The welcome message is looked up under "+91" plus the mobile, while Otp reads the bare
        // mobile. WhatsApp.Last is keyed by the exact number string.
        Assert.Contains("You are added as Service Provider", WhatsApp.Last("+91" + mob));
        Assert.Contains(name, b.Html);
    }

    [Fact]
    public void AWrongOtpClosesTheBoxAndSavesNothing()
    {
        var (pin, catoid, _) = Setup();
        string mob = Mob();
        var b = ProviderForm(mob, Tag(), pin, catoid, "w" + mob + ".jpg");
        // Sends a code that can't be the real one: 2222 when the real code is 1111, otherwise
        // 1111.
        b.Post("Button5", V("txtotp", Otp(mob) == "1111" ? "2222" : "1111"));

        // After a wrong code the OTP box is no longer on the page.
        Assert.Null(b.Doc.QuerySelector("[id$='Button5']"));
        Assert.Equal(0L, Db.Scalar("select count(*) from serviceprovider where spmob=@m", ("m", mob)));
        // The last message to the bare mobile is still the OTP one, with no "Congrats" text.
        Assert.DoesNotContain("Congrats", WhatsApp.Last(mob));
    }

    /// <summary>
    /// Writes a Deactive provider straight to the database with values the form would not produce
    /// (Flat commission 25, photo a.jpg), plus its address row, so the edit test can see they
    /// survive.
    /// </summary>
    static string InsertProvider(string mob, string pin, string catoid, string cato)
    {
        string spid = "sp" + Rnd.Next(10000000, 99999999);
        Db.Exec(@"insert into serviceprovider(spid, catoid, catoname, spname, spmob, spstatus, sphoto, sppin, spaddress,
                  passcode, commisiontype, commision) values (@id, @c, @cn, 'Old', @m, 'Deactive', '/admin/photo/SP/Sppic/a.jpg', @p, 'Addr', '1111', 'Flat', 25)",
            ("id", spid), ("c", catoid), ("cn", cato), ("m", mob), ("p", pin));
        Db.Exec("insert into useraddress(userid, mob, uadd, pincode) values (@id, @m, 'Addr', @p)", ("id", spid), ("m", mob), ("p", pin));
        return spid;
    }

    [Fact]
    public void ProviderIsEditedAndMadeActiveAgainKeepingTheRest()
    {
        var (pin, catoid, cato) = Setup();
        string mob = Mob(), spid = InsertProvider(mob, pin, catoid, cato);
        var b = Browser.Admin().Get("/admin/serviceprovider.aspx?exe=edit&spid=" + spid);
        // Only the name and the status are posted. Every other field keeps what the page filled in
        // from the stored row.
        b.Post("Button3", V("txtproviderna", "New name", "drpuserstatus", "Active"));

        Assert.Equal("New name", Str("select spname from serviceprovider where spid=@id", ("id", spid)));
        // The numeric commission comes back as "25.00". The category, pincode, commission type and
        // photo must be unchanged, and only the status moves to Active.
        Assert.Equal(catoid + "|" + cato + "|Active|" + pin + "|Flat|25.00|/admin/photo/SP/Sppic/a.jpg",
            Str("select catoid||'|'||catoname||'|'||spstatus||'|'||sppin||'|'||commisiontype||'|'||commision||'|'||sphoto from serviceprovider where spid=@id", ("id", spid)));
        Assert.Equal(pin, Str("select pincode from useraddress where userid=@id", ("id", spid)));
    }

    [Fact]
    public void ProviderIsDeleted()
    {
        var (pin, catoid, cato) = Setup();
        string spid = InsertProvider(Mob(), pin, catoid, cato);
        // Opening the page in delete mode and posting Button4 confirms the deletion.
        Browser.Admin().Get("/admin/serviceprovider.aspx?exe=delete&spid=" + spid).Post("Button4");

        Assert.Equal(0L, Db.Scalar("select count(*) from serviceprovider where spid=@id", ("id", spid)));
        // Deleting a provider also removes its address row.
        Assert.Equal(0L, Db.Scalar("select count(*) from useraddress where userid=@id", ("id", spid)));
    }

    [Fact]
    public void UserIsAddedWithPhotoAndWelcomedAndAnotherPhotoOfTheSameNameKeepsIt()
    {
        var (pin, _, _) = Setup();
        string mob = Mob(), file = "u" + mob + ".png";
        // Each call opens a fresh add form and uploads the same file name, so the only difference
        // between two calls is the mobile and the photo bytes.
        Browser Add(string m, byte[] photo)
        {
            var form = Browser.Admin().Get("/admin/alluser.aspx").Post("Button1");
            return form.Post("Button2", V("txtfname", "Asha", "txtlname", "Rao", "txtmob", m, "txtmail", m + "@x.in", "txtdob", "2000-01-02",
                    "drpgender", "Female", "drpbloodgroup", "O+", "drppincode", pin, "txtadd", "2 Street", "txtpass", "pw"),
                files: new() { ["AjaxFileUpload1"] = (file, photo) });
        }
        var b = Add(mob, new byte[] { 1, 2, 3 });

        Assert.EndsWith("/admin/alluser.aspx", b.Url);
        // The form has no user type or status fields, yet the row must come out as User and
        // Active. The blood group is trimmed in SQL before it is compared.
        Assert.Equal("Female|O+|User|Active",
            Str("select gender||'|'||trim(bloodgroups)||'|'||usertype||'|'||userstatus from userdtls where mob=@m", ("m", mob)));
        var photo = Str("select photo from userdtls where mob=@m", ("m", mob));
        Assert.Matches("^/admin/photo/userpic/[0-9a-f]{32}_" + file + "$", photo);
        string mob2 = Mob();
        // A second user uploads a two-byte photo under the same file name as the first.
        Add(mob2, new byte[] { 4, 5 });
        // The first user's file still holds its three bytes, so the hex prefix keeps same-named
        // uploads from overwriting each other.
        Assert.Equal(3, new FileInfo(Web(photo[1..])).Length);
        // The second user's stored path points to its own two-byte file.
        Assert.Equal(2, new FileInfo(Web(Str("select photo from userdtls where mob=@m", ("m", mob2))[1..])).Length);
        Assert.Equal(pin, Str("select a.pincode from useraddress a join userdtls u on u.userid=a.userid where u.mob=@m", ("m", mob)));
        // The welcome message goes to the bare mobile.
        Assert.Contains("Now You are our FRIEND", WhatsApp.Last(mob));
    }

    /// <summary>
    /// Seeds a user with an age group, blood group B+, a photo and an address with lat and long.
    /// The edit form must keep all of these.
    /// </summary>
    static string InsertUser(string mob, string pin)
    {
        string uid = "u" + Rnd.Next(10000000, 99999999);
        Db.Exec(@"insert into userdtls(userid, fname, lname, mob, photo, gender, agegroup, bloodgroups, usertype, userstatus, pass)
                  values (@id, 'Old', 'Name', @m, '/admin/photo/userpic/p.jpg', 'Female', '18-30', 'B+', 'User', 'Active', 'pw')", ("id", uid), ("m", mob));
        Db.Exec("insert into useraddress(userid, mob, uadd, pincode, lat, long) values (@id, @m, 'Addr', @p, '12.9', '77.5')", ("id", uid), ("m", mob), ("p", pin));
        return uid;
    }

    [Fact]
    public void UserIsEditedToMaleKeepingTheRest()
    {
        var (pin, _, _) = Setup();
        string uid = InsertUser(Mob(), pin);
        var b = Browser.Admin().Get("/admin/alluser.aspx?exe=edit&userid=" + uid);
        // The edit form opens with the stored gender, Female, selected (marked * by Options).
        Assert.Equal("Select Gender|Male|*Female", Options(b, "drpgender"));
        // Only the first name and the gender are posted.
        b.Post("Button3", V("txtfname", "Newname", "drpgender", "Male"));

        // The age group, the blood group and the photo must be unchanged after the edit.
        Assert.Equal("Newname|Male|18-30|B+|/admin/photo/userpic/p.jpg",
            Str("select fname||'|'||gender||'|'||agegroup||'|'||trim(bloodgroups)||'|'||photo from userdtls where userid=@id", ("id", uid)));
        // The address keeps its pincode and its latitude of 12.9.
        Assert.Equal(pin + "|12.9", Str("select pincode||'|'||trim(lat) from useraddress where userid=@id", ("id", uid)));
    }

    [Fact]
    public void UserIsDeleted()
    {
        var (pin, _, _) = Setup();
        string uid = InsertUser(Mob(), pin);
        // Delete mode followed by Button4 removes the user.
        Browser.Admin().Get("/admin/alluser.aspx?exe=delete&userid=" + uid).Post("Button4");

        Assert.Equal(0L, Db.Scalar("select count(*) from userdtls where userid=@id", ("id", uid)));
        // The user's address row is removed along with the user.
        Assert.Equal(0L, Db.Scalar("select count(*) from useraddress where userid=@id", ("id", uid)));
    }

    /// <summary>
    /// Inserts a clinic in Pune with NABL set to True and returns the sl key from the returning
    /// clause. The status defaults to Active.
    /// </summary>
    static int InsertClinic(string name, string status = "Active") => Convert.ToInt32(Db.Scalar(
        "insert into clinic(clinicname, city, pincode, whatsapp, nabl, status) values (@n, 'Pune', '411001', '9000000000', 'True', @s) returning sl",
        ("n", name), ("s", status)));

    [Fact]
    public void ClinicIsCreatedAndItsMessageShownOnce()
    {
        string name = Tag();
        var b = Browser.Admin().Get("/admin/createClinic.aspx");
        // chkNABL is posted as "on", the value a checked box sends, and is stored as True.
        b.Post("btnSubmit", V("txtClinicName", name, "txtPincode", "411001", "txtCity", "Pune", "txtWhatsapp", "9000000001",
            "txtRegistrationDate", "2024-01-15", "ddstatus", "Active", "chkNABL", "on"));

        // After saving, the browser ends on the clinic list.
        Assert.EndsWith("/admin/AllClinic.aspx", b.Url);
        Assert.Contains("Clinic Succesfully Added", b.Text("lblsmsg"));
        Assert.Equal("411001|Pune|9000000001|2024-01-15|True|Active",
            Str("select pincode||'|'||city||'|'||whatsapp||'|'||registrationdate||'|'||nabl||'|'||status from clinic where clinicname=@n", ("n", name)));
        Assert.Contains(name, b.Html);
        // The next page visited no longer has the success label, so the message is shown only
        // once.
        Assert.Null(b.Get("/admin/dashboard.aspx").Text("lblsmsg"));
    }

    [Fact]
    public void ClinicIsEditedAndMadeActiveKeepingItsNabl()
    {
        string name = Tag();
        // Starts as Inactive so the edit can be seen turning it Active.
        int sl = InsertClinic(name, "Inactive");
        var b = Browser.Admin().Get("/admin/createClinic.aspx?exe=edit&id=" + sl);
        Assert.Equal("Select Status|Active|*Inactive", Options(b, "ddstatus"));
        Assert.Equal(name, b.Doc.QuerySelector("[id$='txtClinicName']").GetAttribute("value"));
        // The stored NABL value comes back as a checked box.
        Assert.True(b.Doc.QuerySelector("[id$='chkNABL']").HasAttribute("checked"));
        // chkNABL is not among the posted fields, yet nabl must still read True afterwards.
        b.Post("btnupdtdate", V("txtCity", "Mumbai", "ddstatus", "Active"));

        Assert.Contains("Clinic Succesfully Updated", b.Text("lblsmsg"));
        Assert.Equal(name + "|Mumbai|411001|True|Active",
            Str("select clinicname||'|'||city||'|'||pincode||'|'||nabl||'|'||status from clinic where sl=@sl", ("sl", sl)));
    }

    [Fact]
    public void ClinicsAreSearchedByName()
    {
        string tag = Tag(), other = Tag();
        InsertClinic("Lab " + tag + " Care");
        InsertClinic("Lab " + other);
        // Tags are lowercase, so searching with the upper-case form checks that the name match
        // ignores case. The name also has text before and after the tag.
        var b = Browser.Admin().Get("/admin/AllClinic.aspx").Post("btnsearch", V("txtsearchname", tag.ToUpper()));

        Assert.Contains("Lab " + tag + " Care", b.Html);
        // The clinic whose name has the other tag is left out.
        Assert.DoesNotContain(other, b.Html);

        // the search holds on the list's next page
        for (int i = 0; i < 10; i++) InsertClinic("Lab " + tag + " " + i);
        // There are now eleven matches: the "Care" clinic plus "0" to "9".
        b.Post("btnsearch", V("txtsearchname", tag));
        Assert.True(b.GoToPage("lvClinic", 2));
        // As asserted, page two holds only "Lab tag 9", the last one inserted. Rows are found by
        // their edit links, and each row's first cell holds the name.
        Assert.Equal(new[] { "Lab " + tag + " 9" }, b.Doc.QuerySelectorAll("a[href^='createClinic.aspx?exe=edit']").Select(a => a.Closest("tr").QuerySelector("td").TextContent.Trim()));
    }

    [Fact]
    public void ClinicIsDeletedAfterConfirming()
    {
        int sl = InsertClinic(Tag());
        // Delete mode plus btnDelete removes the clinic.
        var b = Browser.Admin().Get("/admin/AllClinic.aspx?exe=delete&id=" + sl).Post("btnDelete");

        Assert.Equal(0L, Db.Scalar("select count(*) from clinic where sl=@sl", ("sl", sl)));
        // The deletion message is shown in the error label, lblemsg.
        Assert.Contains("Clinic Succesfully Deleted", b.Text("lblemsg"));
    }

    /// <summary>
    /// Inserts a test marked Inactive, so the edit test can show that the status is kept.
    /// </summary>
    static int InsertTest(string name, string shortname) => Convert.ToInt32(Db.Scalar(
        "insert into testmaster(testname, testdescription, testshort, status) values (@n, 'desc', @s, 'Inactive') returning sl", ("n", name), ("s", shortname)));

    [Fact]
    public void TestMasterIsAdded()
    {
        string shortname = Tag();
        var b = Browser.Admin().Get("/admin/testmaster.aspx")
            .Post("btnsuccess", V("txttestname", "Blood sugar", "txttestdescription", "fasting", "txttestshortname", shortname));

        // The double space is part of the page's message text.
        Assert.Contains(shortname + " Sucessfully  Inserted", b.Text("lblsmsg"));
        // A test added through the form is Active, and its testid equals its sl, which (testid=sl)
        // renders as "true".
        Assert.Equal("Blood sugar|fasting|Active|true", Str("select testname||'|'||testdescription||'|'||status||'|'||(testid=sl) from testmaster where testshort=@s", ("s", shortname)));
        Assert.Contains(shortname, b.Html);
    }

    [Fact]
    public void TestMasterIsEditedKeepingItsStatus()
    {
        int sl = InsertTest("Lipid", Tag());
        var b = Browser.Admin().Get("/admin/testmaster.aspx?exe=edit&sl=" + sl);
        Assert.Equal("Lipid", b.Doc.QuerySelector("[id$='txttestname']").GetAttribute("value"));
        // Only the name is posted. The description and the status must survive.
        b.Post("btnupdate", V("txttestname", "Lipid profile"));

        Assert.Equal("Lipid profile|desc|Inactive", Str("select testname||'|'||testdescription||'|'||status from testmaster where sl=@sl", ("sl", sl)));
    }

    [Fact]
    public void TestMasterIsDeletedAfterConfirming()
    {
        int sl = InsertTest("Urine", Tag());
        Browser.Admin().Get("/admin/testmaster.aspx?exe=delete&sl=" + sl).Post("btnDelete");
        Assert.Equal(0L, Db.Scalar("select count(*) from testmaster where sl=@sl", ("sl", sl)));
    }

    [Fact]
    public void TestMasterIsSearchedByShortNameOrWord()
    {
        string a = Tag(), c = Tag(), word = Tag();
        InsertTest("Full " + word + " count", a);
        InsertTest("Other", c);
        // The search first uses the exact short name.
        var b = Browser.Admin().Get("/admin/testmaster.aspx").Post("btnsearch", V("txtsearchtest", a));
        Assert.Contains(a, b.Html);
        Assert.DoesNotContain(c, b.Html);
        // It then searches with a word from the middle of the test name.
        b.Post("btnsearch", V("txtsearchtest", word));
        Assert.Contains(a, b.Html);
        Assert.DoesNotContain(c, b.Html);
        // Other rows may also contain "Full", so this only checks that the seeded test is among
        // the results.
        b.Post("btnsearch", V("txtsearchtest", "Full"));
        Assert.Contains(a, b.Html);
    }

    /// <summary>
    /// Inserts an Active clinic test priced 500 with 400 in the discount column. Its clinicname is
    /// the literal 'Lab', not the clinic's real name.
    /// </summary>
    static int InsertClinicTest(int clinic, string name, string shortname) => Convert.ToInt32(Db.Scalar(
        @"insert into clinictest(clinicid, clinicname, testname, testdescription, testprice, discount, testshort, status)
          values (@c, 'Lab', @n, 'desc', 500, 400, @s, 'Active') returning sl", ("c", clinic), ("n", name), ("s", shortname)));

    [Fact]
    public void TestIsAssignedToAClinic()
    {
        string clinic = Tag(), shortname = Tag();
        int csl = InsertClinic(clinic);
        // The offer price field is stored in the discount column.
        var b = Browser.Admin().Get("/admin/AssignTest.aspx").Post("btnsuccess", V("ddloadclinic", csl.ToString(),
            "txttest", "Thyroid", "txttestprice", "600", "txtofferprice", "450", "txttestdescription", "T3 T4", "txttestshortname", shortname));

        Assert.Contains(shortname + " Sucessfully  Inserted", b.Text("lblsmsg"));
        // The clinic name is copied from the clinic chosen in ddloadclinic.
        Assert.Equal(csl + "|" + clinic + "|Thyroid|600.00|450.00|Active",
            Str("select clinicid||'|'||clinicname||'|'||testname||'|'||testprice||'|'||discount||'|'||status from clinictest where testshort=@s", ("s", shortname)));
        Assert.Contains(shortname, b.Html);

        string big = Tag();
        // A price of 10^20 makes the insert fail. The page then shows "not Inserted" in lblemsg
        // and no success message, and stores no row.
        b.Post("btnsuccess", V("ddloadclinic", csl.ToString(), "txttest", "Thyroid", "txttestprice", "100000000000000000000", "txtofferprice", "450", "txttestshortname", big));
        Assert.Contains(big + " not Inserted", b.Text("lblemsg"));
        Assert.Null(b.Text("lblsmsg"));
        Assert.Equal(0L, Db.Scalar("select count(*) from clinictest where testshort=@s", ("s", big)));
    }

    [Fact]
    public void ClinicTestIsEdited()
    {
        string clinic = Tag(), shortname = Tag();
        int csl = InsertClinic(clinic), sl = InsertClinicTest(csl, "Vit D", Tag());
        var b = Browser.Admin().Get("/admin/AssignTest.aspx?exe=edit&sl=" + sl);
        // The edit form preselects the test's clinic in the drop-down.
        Assert.Equal(csl.ToString(), b.Doc.QuerySelector("[id$='ddloadclinic'] option[selected]").GetAttribute("value"));
        // The offer price box is filled from the discount column.
        Assert.Equal("Vit D|500.00|400.00", string.Join("|", new[] { "txttest", "txttestprice", "txtofferprice" }.Select(id => b.Element(id).GetAttribute("value"))));
        // A failed update must leave the stored name and price as they were.
        b.Post("btnupdate", V("txttestprice", "100000000000000000000"));
        Assert.Contains("not Updated", b.Text("lblemsg"));
        Assert.Equal("Vit D|500.00", Str("select testname||'|'||testprice from clinictest where sl=@sl", ("sl", sl)));
        b.Post("btnupdate", V("txttest", "Vitamin D", "txttestprice", "900", "txtofferprice", "700", "txttestshortname", shortname));
        // After the update, clinicname holds the clinic's real name instead of the seeded 'Lab'.
        // The description, which was not posted, stays "desc".
        Assert.Equal(csl + "|" + clinic + "|Vitamin D|900.00|700.00|desc",
            Str("select clinicid||'|'||clinicname||'|'||testname||'|'||testprice||'|'||discount||'|'||testdescription from clinictest where sl=@sl", ("sl", sl)));
    }

    [Fact]
    public void ClinicTestIsDeletedAfterConfirming()
    {
        int sl = InsertClinicTest(InsertClinic(Tag()), "Iron", Tag());
        // Delete mode plus btnDelete removes the clinic test.
        Browser.Admin().Get("/admin/AssignTest.aspx?exe=delete&sl=" + sl).Post("btnDelete");
        Assert.Equal(0L, Db.Scalar("select count(*) from clinictest where sl=@sl", ("sl", sl)));
    }

    [Fact]
    public void ClinicTestsAreSearched()
    {
        string a = Tag(), c = Tag();
        int csl = InsertClinic(Tag());
        int sl = InsertClinicTest(csl, "Iron", a);
        InsertClinicTest(csl, "Zinc", c);
        var b = Browser.Admin().Get("/admin/AssignTest.aspx").Post("btnsearch", V("txtsearchtest", a));
        Assert.Contains(a, b.Html);
        Assert.DoesNotContain(c, b.Html);
        // Each result carries an edit link whose href is exactly AssignTest.aspx?exe=edit&sl=
        // followed by the row's sl.
        Assert.NotNull(b.Doc.QuerySelector("a[href='AssignTest.aspx?exe=edit&sl=" + sl + "']"));
    }
}
