/*
 * Calls ResultDA's static methods directly on the database loaded from db/BUS_demo.sql and checks
 * both their return values and the message log they fill through a ref string. One test uses
 * SiteTests.WithoutFunction to remove a stored function for a while, so the failure branch writes
 * to that log.
 */
using System;
using System.Data;
using System.Linq;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
using Xunit;

namespace BusMapProject.Tests
{
    /// <summary>
    /// The rules of the data layer, on the stops of db/BUS_demo.sql through the site's connection string.
    /// </summary>
    public class DataAccessTests
    {
        [Fact]
        public void CheckBusStopInLineDA_TellsNoRouteRouteAndFailure()
        {
            string strMessageLog = "";
            // The asserts fix the codes: 2 for BS01 with BS02, 1 for BS01 with BS03, and 0 once
            // the function is gone. The log stays empty until that failure.
            Assert.Equal(2, ResultDA.CheckBusStopInLineDA(ref strMessageLog, "BS01", "BS02"));
            Assert.Equal(1, ResultDA.CheckBusStopInLineDA(ref strMessageLog, "BS01", "BS03"));
            Assert.Equal("", strMessageLog);
            SiteTests.WithoutFunction("SP_VIEWLISTBUSROUTEBYLINEID", () =>
                Assert.Equal(0, ResultDA.CheckBusStopInLineDA(ref strMessageLog, "BS01", "BS02")));
            // The log holds the name in lower case, because PostgreSQL folds unquoted identifiers.
            Assert.Contains("sp_viewlistbusroutebylineid", strMessageLog);
        }

        [Fact]
        public void ViewBusStopInCircleDA_KeepsAStopRightOnTheRadius()
        {
            // BS01 (10.7796, 106.6849) is the centre and BS02 (10.7816, 106.6869) lies on the circle.
            double dRadius = Math.Sqrt(Math.Pow(10.7816 - 10.7796, 2) + Math.Pow(106.6869 - 106.6849, 2));
            // The radius is the plain distance sqrt(0.002² + 0.002²), about 0.0028284. The "r"
            // format writes enough digits for the text to parse back to the same double.
            var umCircle = new UpdateMapDTO { BusStopCoorX = "10.7796", BusStopCoorY = "106.6849", Radius = dRadius.ToString("r") };
            string strMessageLog = "";
            Assert.Equal(new object[] { "BS01", "BS02" }, Ids(ResultDA.ViewBusStopInCircleDA(ref strMessageLog, umCircle)));
            // Shrinking the radius by a millionth drops BS02, so a stop exactly on the radius
            // counts as inside.
            umCircle.Radius = (dRadius * 0.999999).ToString("r");
            Assert.Equal(new object[] { "BS01" }, Ids(ResultDA.ViewBusStopInCircleDA(ref strMessageLog, umCircle)));
        }

        private static object[] Ids(DataTable dtb)
        {
            // Takes the first column of each row as the stop ID, in the order the table returns
            // the rows.
            return dtb.Rows.Cast<DataRow>().Select(dr => dr[0]).ToArray();
        }

        [Fact]
        public void CreateWalkingRouteDA_ReturnsTheMessageWhenTheInsertFails()
        {
            // The insert references BS99, which does not exist, so the method returns the database
            // error text instead of throwing.
            Assert.Contains("foreign key", ResultDA.CreateWalkingRouteDA("BS99", "BS01", "1", "1"));
        }
    }
}
