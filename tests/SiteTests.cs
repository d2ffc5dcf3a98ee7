/*
 * Drives the site started by ./run.sh over HTTP and checks the HTML and scripts it returns. Each
 * test instance has its own HttpClient with a cookie container, so the session from one request
 * carries over to the next within a test. Click re-posts the page's hidden fields plus the given
 * button fields, which ASP.NET reads as a postback. WithoutFunction renames a database function
 * through psql and always renames it back. Parallel runs are off for the whole assembly.
 */
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Tests rename database functions for a while, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusMapProject.Tests
{
    /// <summary>
    /// The jobs, over HTTP against the site as ./run.sh starts it, on the stops of db/BUS_demo.sql.
    /// </summary>
    public class SiteTests
    {
        private const string strSite = "http://127.0.0.1:8080/GUI/";
        private const string strPublicPage = "PCWebPackage/DefaultU.aspx";
        private const string strUpdatePage = "AdminPackage/UpdateVirtualRouteUI.aspx";
        /// <summary>
        /// The cookie container keeps the session cookie, so tests that click twice see the state
        /// left by the first click.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        private string Get(string strPage)
        {
            // .Result blocks the call. A non-success status throws, which fails the test.
            return client.GetStringAsync(strSite + strPage).Result;
        }

        /// <summary>Posts the page's form back as a click on the button; an image button sends its click point.</summary>
        private string Click(string strPage, params string[] arrButtonFields)
        {
            // The pattern expects the attributes in the order type, name, id, value. Values are
            // HTML-decoded because the page encodes them, and a repeated field name makes
            // ToDictionary throw.
            var fields = Regex.Matches(Get(strPage), "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            foreach (string strField in arrButtonFields)
            {
                // For an image button the names passed are "name.x" and "name.y", the click point;
                // any value marks the button as clicked.
                fields[strField] = "1";
            }
            HttpResponseMessage response = client.PostAsync(strSite + strPage, new FormUrlEncodedContent(fields)).Result;
            return response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
        }

        /// <summary>The stop pairs that the update page asks walking directions for, in order.</summary>
        private string[] WalkingRequests()
        {
            // Each pair is written as "begin>end", with the stop IDs in the order the script
            // passes them.
            return Regex.Matches(Get(strUpdatePage), @"GetDistanceAndTimeTravel\('(\w+)','(\w+)'").Cast<Match>()
                .Select(m => m.Groups[1].Value + ">" + m.Groups[2].Value).ToArray();
        }

        /// <summary>Runs the action while the database function is missing (PGHOST and the rest come from ./run.sh).</summary>
        internal static void WithoutFunction(string strFunction, System.Action action)
        {
            // Inside psql the unquoted name folds to lower case, giving the function off_ plus its
            // lower-case name.
            Psql("ALTER FUNCTION " + strFunction + " RENAME TO off_" + strFunction);
            try
            {
                action();
            }
            finally
            {
                // Runs even when an assert inside the action throws, so later tests find the
                // function again.
                Psql("ALTER FUNCTION off_" + strFunction + " RENAME TO " + strFunction);
            }
        }

        private static void Psql(string strSql)
        {
            // psql takes its connection from the environment. ON_ERROR_STOP turns a failed
            // statement into a nonzero exit code, and the SQL sits inside double quotes, so it
            // must not contain one.
            Process process = Process.Start(new ProcessStartInfo("psql", "-q -v ON_ERROR_STOP=1 -c \"" + strSql + "\"") { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        [Fact]
        public void DefaultMap_NewSession_MarksEachClick()
        {
            string html = Get(strPublicPage);
            Assert.Contains("<script src=\"/stubs/GoogleMaps/maps.js\"></script>", html);
            Assert.Contains("addDomListener(_map, 'click'", html);
            Assert.Contains("new google.maps.InfoWindow()", html);
            Assert.DoesNotContain("_BusCoorX", html);
        }

        [Fact]
        public void LookUp_EmbedsEveryStop()
        {
            string html = Click(strPublicPage, "lookup.x", "lookup.y");
            // Index 3 is the last stop and _BusCoorIndex is 4, so the page embeds four stops.
            Assert.Contains("_BusCoorX[0]='10.7796';_BusCoorY[0]='106.6849';", html);
            Assert.Contains("_BusCoorX[3]='10.77';_BusCoorY[3]='106.7';_BusCoorIndex=4", html);
        }

        [Fact]
        public void LookUp_StopsCannotBeLoaded_AlertsTheError()
        {
            WithoutFunction("SP_VIEWLISTBUSSTOP", () =>
            {
                string html = Click(strPublicPage, "lookup.x", "lookup.y");
                // PostgreSQL's error text reaches the page's alert, and no map is built.
                Assert.Contains("alert('function sp_viewlistbusstop() does not exist", html);
                Assert.DoesNotContain("google.maps.Map(", html);
            });
        }

        [Fact]
        public void Default_AfterLookUp_BringsBackTheDefaultMap()
        {
            // Runs the look-up first in the same session, so the default click has a state to
            // leave.
            Click(strPublicPage, "lookup.x", "lookup.y");
            string html = Click(strPublicPage, "default.x", "default.y");
            Assert.Contains("new google.maps.InfoWindow()", html);
            Assert.DoesNotContain("_BusCoorX", html);
        }

        [Fact]
        public void UpdateMap_LeavesThePublicPageWithoutMap()
        {
            Click(strUpdatePage, "btnUpdateMap");
            // Removing the script include leaves only map code to check for.
            Assert.DoesNotContain("google.maps", Get(strPublicPage).Replace("src=\"/stubs/GoogleMaps/maps.js\"", ""));
        }

        [Fact]
        public void Pages_OpenWithTheirUserControls()
        {
            Assert.Equal(10, Regex.Matches(Get("AdminPackage/DefaultA.aspx"), "<h3>").Count);
            Assert.Contains("<h1>Login</h1>", Get("AdminPackage/Login.aspx"));
            Assert.Equal(3, Regex.Matches(Get(strPublicPage), "<h3>").Count);
        }

        [Fact]
        public void UpdatePage_AsksDirectionsForUnlinkedClosePairs()
        {
            string[] arrPairs = WalkingRequests();
            Assert.Contains("BS02>BS01", arrPairs);
            Assert.Contains("BS03>BS02", arrPairs);
            Assert.DoesNotContain("BS01>BS02", arrPairs);   // linked already
            Assert.DoesNotContain("BS01>BS03", arrPairs);   // farther than 0.005
            Assert.DoesNotContain("BS04>BS01", arrPairs);
        }

        [Fact]
        public void GetDistanceAndTimeTravel_StoresTheWalkingRoute()
        {
            // Precondition: the pair is still requested before it is stored.
            Assert.Contains("BS02>BS03", WalkingRequests());
            // The JSON keys are the page method's parameter names; distance and time are sent as
            // numbers.
            var body = new StringContent("{\"BusStopID_Begin\":\"BS02\",\"BusStopID_End\":\"BS03\",\"strDistance\":0.28,\"strTimeTravel\":3.4}", Encoding.UTF8, "application/json");
            client.PostAsync(strSite + strUpdatePage + "/GetDistanceAndTimeTravel", body).Result.EnsureSuccessStatusCode();
            string[] arrPairs = WalkingRequests();
            Assert.DoesNotContain("BS02>BS03", arrPairs);
            // After the insert there are no duplicate pairs, and loading the page again gives the
            // same list.
            Assert.Equal(arrPairs.Distinct(), arrPairs);
            Assert.Equal(arrPairs, WalkingRequests());
            // A failed insert (no stop BS99) reaches the page's OnError, not its OnSuccess.
            body = new StringContent("{\"BusStopID_Begin\":\"BS99\",\"BusStopID_End\":\"BS01\",\"strDistance\":0.1,\"strTimeTravel\":1}", Encoding.UTF8, "application/json");
            HttpResponseMessage response = client.PostAsync(strSite + strUpdatePage + "/GetDistanceAndTimeTravel", body).Result;
            // A failing page method answers 500 with the error text in the body.
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("foreign key", response.Content.ReadAsStringAsync().Result);
        }
    }
}
