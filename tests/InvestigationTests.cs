/*
 * Drives the investigation page over HTTP as a signed-in user and checks both the HTML it returns
 * and, through a direct Mono.Data.Sqlite connection, the rows it stored. Each test builds its own
 * Browser, so cookies and session never carry over between tests. Every post builds its Form from
 * the HTML of the page before it, so each step depends on the one before it having rendered the
 * expected fields.
 */
using System;
using Mono.Data.Sqlite;
using NUnit.Framework;

// Each use of the investigation page once, through the served page as a browser uses it. The
// tests add their own patients to the stand-in's SQLite file (TEST_DB), in hospital 1.
[TestFixture]
public class InvestigationTests
{
    const string PageName = "VC_InvestigationEntry.aspx";
    /// <summary>
    /// Rows written here reach the page only when this is the same file the page's database server
    /// reads.
    /// </summary>
    static readonly string Database = "Data Source=" + (Environment.GetEnvironmentVariable("TEST_DB") ?? "run/test.db");

    static Browser SignIn()
    {
        Browser browser = new Browser();
        browser.Get("AccountDeptUserid.aspx");
        // The button's name and value are posted as a browser posts the clicked submit button; the
        // Location check proves the sign-in redirected before the page is fetched.
        browser.Post(browser.Form().Set("txtuser", "nurse1").Set("txthid", "1").Set("btnlogin", "Sign in"));
        StringAssert.EndsWith(PageName, browser.Location);
        browser.Get(PageName);
        return browser;
    }

    static string NewPatient(int hid)
    {
        // A random id such as "T" plus twelve hex digits, 13 characters, so rows left by earlier
        // runs don't match it.
        string pid = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        Sql("insert into patient (pid, hid) values (@pid, @hid)", pid, hid);
        return pid;
    }

    static object Sql(string statement, string pid, int hid)
    {
        using (SqliteConnection db = new SqliteConnection(Database))
        using (SqliteCommand cmd = new SqliteCommand(statement, db))
        {
            db.Open();
            cmd.Parameters.AddWithValue("@pid", pid);
            cmd.Parameters.AddWithValue("@hid", hid);
            return cmd.ExecuteScalar();
        }
    }

    static void Search(Browser browser, string pid)
    {
        browser.Post(browser.Form().Set("txtpid", pid).Click("ImageButton2"));
    }

    [Test]
    public void RequestWithoutSessionGoesToSignIn()
    {
        Browser browser = new Browser();
        browser.Get(PageName);
        StringAssert.EndsWith("AccountDeptUserid.aspx", browser.Location);
    }

    [Test]
    public void FirstGetShowsOnlyTheSearch()
    {
        Browser browser = SignIn();
        StringAssert.Contains("name=\"txtpid\"", browser.Html);
        StringAssert.Contains("name=\"ImageButton2\"", browser.Html);
        StringAssert.DoesNotContain("id=\"tbl_checkbox\"", browser.Html);
        StringAssert.DoesNotContain("name=\"btnupdate\"", browser.Html);
    }

    [Test]
    public void LogoutAbandonsTheSession()
    {
        Browser browser = SignIn();
        // Setting __EVENTTARGET imitates the postback a link button triggers; the second Get shows
        // the session itself is gone, not just the one response.
        browser.Post(browser.Form().Set("__EVENTTARGET", "lnklogout"));
        StringAssert.EndsWith("AccountDeptUserid.aspx", browser.Location);
        browser.Get(PageName);
        StringAssert.EndsWith("AccountDeptUserid.aspx", browser.Location);
    }

    [Test]
    public void BackGoesToDischargeDetails()
    {
        Browser browser = SignIn();
        browser.Post(browser.Form().Click("btnback"));
        StringAssert.EndsWith("discharge_details.aspx", browser.Location);
    }

    [Test]
    public void SearchFindsOnlyThisHospitalsPatients()
    {
        Browser browser = SignIn();
        Search(browser, "NOSUCH1");
        StringAssert.Contains("Patient ID Does not Exists", browser.Html);
        StringAssert.DoesNotContain("id=\"tbl_checkbox\"", browser.Html);

        // A patient stored under hospital 2 must not be found while signed in to hospital 1.
        Search(browser, NewPatient(2));
        StringAssert.Contains("Patient ID Does not Exists", browser.Html);

        Search(browser, NewPatient(1));
        StringAssert.DoesNotContain("Patient ID Does not Exists", browser.Html);
        StringAssert.Contains("id=\"tbl_checkbox\"", browser.Html);
        StringAssert.Contains("name=\"btnsubmit\"", browser.Html);
        StringAssert.DoesNotContain("name=\"btnupdate\"", browser.Html);

        // An entry that names an item no longer in the list can't be loaded whole: the error
        // shows and nothing can be updated, so the stored entry is not overwritten.
        string retired = NewPatient(1);
        Sql("insert into investigation (blood, pid, hid) values ('CBC, Retired Test', @pid, @hid)", retired, 1);
        Search(browser, retired);
        StringAssert.Contains("Please contact", browser.Html);
        StringAssert.DoesNotContain("name=\"btnupdate\"", browser.Html);
    }

    [Test]
    public void SubmitSearchAndUpdateAnEntry()
    {
        Browser browser = SignIn();
        string pid = NewPatient(1);
        Search(browser, pid);
        browser.Post(browser.Form().Tick("chk_blood", "CBC", true).Tick("chk_blood", "ESR", true)
            .Tick("chk_xray", "Chest PA View", true).Select("lb_other_test", "ECG").Select("lb_other_test", "Thyroid Profile")
            .Set("txtother", "fasting sample").Click("btnsubmit"));
        StringAssert.Contains("Data Inserted Successfully", browser.Html);
        Assert.AreEqual("CBC, ESR", Sql("select blood from investigation where pid=@pid and hid=@hid", pid, 1));
        // The test expects Thyroid Profile before ECG although ECG is posted first, so the stored
        // order is not the order of the posted fields.
        Assert.AreEqual("Thyroid Profile, ECG", Sql("select other_lab_test from investigation where pid=@pid and hid=@hid", pid, 1));

        // A second submit for the same id must be refused; count(*) comes back from SQLite as a
        // long, hence 1L.
        browser.Post(browser.Form().Set("txtpid", pid).Click("btnsubmit"));
        StringAssert.Contains("Patient Already Exists.Click Search To View Entry", browser.Html);
        Assert.AreEqual(1L, Sql("select count(*) from investigation where pid=@pid and hid=@hid", pid, 1));

        Search(browser, pid);
        StringAssert.Contains("Previous entry found", browser.Html);
        StringAssert.Contains("name=\"btnupdate\"", browser.Html);
        StringAssert.DoesNotContain("name=\"btnsubmit\"", browser.Html);
        // chk_blood$1 is the second box of the list, the one labelled ESR.
        StringAssert.Contains("name=\"chk_blood$1\" checked=\"checked\" value=\"ESR\"", browser.Html);
        StringAssert.Contains("<option selected=\"selected\" value=\"ECG\">", browser.Html);
        StringAssert.Contains("fasting sample</textarea>", browser.Html);

        browser.Post(browser.Form().Tick("chk_blood", "CBC", false).Tick("chk_blood", "ESR", false)
            .Tick("chk_endo", "Colonoscopy", true).Set("txtother", "repeat").Click("btnupdate"));
        StringAssert.Contains("Data Updated Successfully", browser.Html);
        // Clearing every blood box is expected to store an empty string, not null.
        Assert.AreEqual("", Sql("select blood from investigation where pid=@pid and hid=@hid", pid, 1));
        // The three columns are joined with '|' so one scalar query checks all of them.
        Assert.AreEqual("Colonoscopy|Chest PA View|repeat", Sql("select endoscopy || '|' || x_ray || '|' || others from investigation where pid=@pid and hid=@hid", pid, 1));
    }
}
