using System;
using System.Collections;
using System.Data;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.BusinessLogic
{
    public class UpdateMapBL
    {
        private const String Radius="0.005";
        /// <summary>
        /// Shared static state: the update page clears it at the start of each load, then every stop
        /// adds its candidates to it.
        /// </summary>
        public static ArrayList arrVirtualRoute = new ArrayList();

        public static DataTable ViewBusStopInCircleBL(ref string strMessageLog, UpdateMapDTO umBusStopRadius)
        {
            return ResultDA.ViewBusStopInCircleDA(ref strMessageLog, umBusStopRadius);
        }

        public static int CheckBusStopInLineBL(ref string strMessageLog, String strBusStopID1, String strBusStopID2)
        {
            return ResultDA.CheckBusStopInLineDA(ref strMessageLog, strBusStopID1, strBusStopID2);
        }

        /// <summary>
        /// Returns the data layer's status string: empty on success, else the error message.
        /// </summary>
        public static String CreateWalkingRouteBL(String BusStopID_Begin, String BusStopID_End, String strDistance, String strTimeTravel)
        {
            return ResultDA.CreateWalkingRouteDA(BusStopID_Begin, BusStopID_End, strDistance, strTimeTravel);
        }

        /// <summary>
        /// Looks up stops near dr1 and adds a candidate walking route for each one not yet linked
        /// to dr1. If the search fails, it returns and adds nothing.
        /// </summary>
        public static void UpdateVirtualRouteBL(ref string strMessageLog, DataRow dr1)
        {
            UpdateMapDTO umBusStopCoor = new UpdateMapDTO();
            // The "r" round-trip format keeps the full double precision when the coordinate is
            // turned into a string.
            umBusStopCoor.BusStopCoorX = Convert.ToDouble(dr1[2]).ToString("r");
            umBusStopCoor.BusStopCoorY = Convert.ToDouble(dr1[3]).ToString("r");
            umBusStopCoor.Radius = Radius;
            DataTable dtb =ViewBusStopInCircleBL(ref strMessageLog, umBusStopCoor);
            if (dtb == null)
            {
                return;
            }
            int iBusStopInLineOK = 0;
            foreach (DataRow dr in dtb.Rows)
            {
                // A lookup failure (0) and an existing route (2) are treated the same way, and the
                // loop moves on to the next stop.
                iBusStopInLineOK = CheckBusStopInLineBL(ref strMessageLog, dr1[0].ToString(), dr[0].ToString());
                // The search returns dr1 itself too; it is no candidate.
                if (iBusStopInLineOK == 1 && dr[0].ToString() != dr1[0].ToString())
                {
                    UpdateMapBL.arrVirtualRoute.Add(new cVirtualRoute(dr1[0].ToString(), dr[0].ToString(), Convert.ToDouble(dr1[2]).ToString("r"), Convert.ToDouble(dr1[3]).ToString("r"), Convert.ToDouble(dr[2]).ToString("r"), Convert.ToDouble(dr[3]).ToString("r")));
                }
            }
        }

    }
}
