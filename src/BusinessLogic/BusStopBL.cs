/*
 * Forwards to BusStopDA unchanged: a stop table, or null with the error in strMessageLog.
 */
using System.Data;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    public class BusStopBL
    {
        public static DataTable LoadBusStopBL(ref string strMessageLog)
        {
            return BusStopDA.LoadBusStopDA(ref strMessageLog);
        }
    }
}
