/*
 * Checks ValveSql's Encrypt helpers and Comm's cookie and login helpers. The
 * EncryptFile/DecryptFile and ReGEnc/RegDec pairs are tested only by round trips: the stored or
 * returned text must differ from the input and decode back to it, and no exact ciphertext is
 * checked. NewPage builds a Page that has processed a hand-made request, with HttpContext.Current
 * set to its context. The cookie test clears that static when it ends.
 */
using System.IO;
using System.Web;
using System.Web.UI;
using ValveSql;
using Xunit;

namespace ValveSql.Tests
{
    public class EncryptCookieTests
    {
        [Fact]
        public void EncryptRoundTrips()
        {
            var enc = new Encrypt();
            // GetTempFileName creates an empty file, which EncryptFile overwrites and the test
            // deletes.
            string file = Path.GetTempFileName();
            enc.EncryptFile("valve 42", file);
            Assert.NotEqual("valve 42", File.ReadAllText(file));
            Assert.Equal("valve 42", enc.DecryptFile(file));
            File.Delete(file);

            string reg = enc.ReGEnc("阀门 DN50");
            Assert.NotEqual("阀门 DN50", reg);
            Assert.Equal("阀门 DN50", enc.RegDec(reg));

            // The DES keys in the file are all zero, a known weak key: both calls fail and return null, as RegDec does.
            Assert.Null(enc.DESEncrypt("阀门 DN50"));
            Assert.Null(enc.DESDecrypt(reg));
        }

        [Fact]
        public void EncryptFileKeepsChineseText()
        {
            var enc = new Encrypt();
            string file = Path.GetTempFileName();
            // Non-ASCII text has to survive the file round trip unchanged.
            enc.EncryptFile("阀门 DN50", file);
            Assert.Equal("阀门 DN50", enc.DecryptFile(file));
            File.Delete(file);
        }

        [Fact]
        public void EncryptFileIntoAMissingFolderThrows()
        {
            string file = Path.Combine(Path.GetTempPath(), "no-such-folder", "tag.dat");
            // EncryptFile does not create the folder, so a missing directory surfaces as
            // DirectoryNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => new Encrypt().EncryptFile("valve 42", file));
        }

        [Fact]
        public void GeneratedKeyKeepsItsHighBytes()
        {
            var enc = new Encrypt();
            // Each random key byte is above 127 half the time; four 8-byte keys without one are as likely as 2^-32.
            Assert.Contains(enc.GenerateKey() + enc.GenerateKey() + enc.GenerateKey() + enc.GenerateKey(), c => c > 127);
        }

        // A page that has processed a request of a site rooted in the temp folder.
        static Page NewPage(string loginName)
        {
            // Sets the AppDomain application path data that System.Web reads for the site root:
            // the temp folder, with / as the virtual path.
            System.AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
            System.AppDomain.CurrentDomain.SetData(".appVPath", "/");
            var request = new HttpRequest("Default.aspx", "http://localhost/Default.aspx", "");
            // With a null login name no LoginName cookie is sent, which is the logged-out case.
            if (loginName != null) request.Cookies.Add(new HttpCookie("LoginName", loginName));
            var context = new HttpContext(request, new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            var page = new Page();
            // ProcessRequest ties the page to this context, so page.Request and page.Response work
            // in the asserts.
            page.ProcessRequest(context);
            return page;
        }

        [Fact]
        public void CookiesAreSetReadBackAndLoginIsChecked()
        {
            Page page = NewPage("admin");
            // With 2 as the last argument, the test expects the expiry to land more than one day
            // ahead.
            Comm.SetCookies("Company", "ACME", 2, page);
            HttpCookie set = page.Response.Cookies["Company"];
            Assert.Equal("ACME", set.Value);
            Assert.True(set.Expires > System.DateTime.Now.AddDays(1));
            Assert.Equal("admin", Comm.GetCookies("LoginName", page));
            // A missing cookie reads back as an empty string, not null.
            Assert.Equal("", Comm.GetCookies("Nothing", page));
            Comm.IsLogin(page);
            // With LoginName present, IsLogin sets no redirect.
            Assert.Null(page.Response.RedirectLocation);

            page = NewPage(null);
            Comm.IsLogin(page);
            // Without the cookie, IsLogin redirects to a location ending in Login.aspx.
            Assert.EndsWith("Login.aspx", page.Response.RedirectLocation);
            // Clears the static context so later tests do not see this request.
            HttpContext.Current = null;
        }
    }
}
