/*
 * Runs three stored procedures for the map update: a search for stops within a radius of a point,
 * a lookup of route rows for a start and end stop ID, and SP_INSERTVITUALROUTE with two stop IDs,
 * a distance and a time. Each call builds its own connection and command and lets
 * SqlDataAdapter.Fill execute it. Errors become return values instead of exceptions: null, the
 * code 0, or the error text, depending on the method.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.DataAccess
{
    public class ResultDA
    {
        /// <summary>
        /// Read once, when the class is first used; without a BUS_demo entry the type initializer
        /// fails and every method of the class throws.
        /// </summary>
        private static string strConn = System.Configuration.ConfigurationManager.ConnectionStrings["BUS_demo"].ConnectionString;
        

        public static DataTable ViewBusStopInCircleDA(ref string strMessageLog, UpdateMapDTO umBusStopRadius)
        {
            DataTable dtbBusStop = new DataTable();
            SqlConnection sqlBusStopConnection = new SqlConnection(strConn);
            SqlCommand sqlBusStopCommand = new SqlCommand("SP_VIEWBUSSTOPINCYCLE");
            sqlBusStopCommand.Connection = sqlBusStopConnection;
            sqlBusStopCommand.CommandType = CommandType.StoredProcedure;
            // The DTO carries text, which SqlClient converts to float when the command runs;
            // UpdateVirtualRouteBL formats it with the round-trip "r" format so no digits are
            // lost. A non-numeric string fails inside Fill and lands in the catch below.
            sqlBusStopCommand.Parameters.Add(new SqlParameter("@COORDINATE_X", SqlDbType.Float)).Value = umBusStopRadius.BusStopCoorX;
            sqlBusStopCommand.Parameters.Add(new SqlParameter("@COORDINATE_Y", SqlDbType.Float)).Value = umBusStopRadius.BusStopCoorY;
            sqlBusStopCommand.Parameters.Add(new SqlParameter("@RADIDUS", SqlDbType.Float)).Value = umBusStopRadius.Radius;
            SqlDataAdapter sqlBusStopDA = new SqlDataAdapter(sqlBusStopCommand);
            try
            {
                sqlBusStopDA.Fill(dtbBusStop);
            }
            catch (Exception e)
            {
                strMessageLog = e.Message;
                return null;
            }
            return dtbBusStop;
        }//end function ViewBusStopInCircleDA

        public static int CheckBusStopInLineDA(ref string strMessageLog, string strBusStopID1, string strBusStopID2)
        {
            DataTable dtbBusRoute = new DataTable();
            SqlConnection sqlBusRouteConnection = new SqlConnection(strConn);
            SqlCommand sqlBusRouteCommand = new SqlCommand("SP_VIEWLISTBUSROUTEBYLINEID");
            sqlBusRouteCommand.Connection = sqlBusRouteConnection;
            sqlBusRouteCommand.CommandType = CommandType.StoredProcedure;
            
            sqlBusRouteCommand.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID1;
            sqlBusRouteCommand.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID2;
            SqlDataAdapter sqlBusRouteDA = new SqlDataAdapter(sqlBusRouteCommand);
            try
            {
                sqlBusRouteDA.Fill(dtbBusRoute);
            }
            catch (Exception e)
            {
                strMessageLog = e.Message;
                return 0;
            }
            // Result codes: 0 when the query failed (message in the log), 1 when it returned no
            // rows, 2 when it returned any. UpdateVirtualRouteBL adds a pair to arrVirtualRoute
            // only on 1, and only when the two IDs differ.
            if (dtbBusRoute.Rows.Count == 0)
            {
                return 1;
            }
            return 2;
        }//end function CheckBusStopInLineDA


        public static String CreateWalkingRouteDA(String BusStopID_Begin, String BusStopID_End, String strDistance, String strTimeTravel)
        {
            DataTable dtb = new DataTable();
            // Unlike the other two methods this one takes no message log: it returns the
            // SqlException text, or an empty string on success. Other exception types are not
            // caught and reach the caller.
            try
            {
                SqlConnection sqlBusRouteConnection = new SqlConnection(strConn);
                SqlCommand sqlBusRouteCommand = new SqlCommand("SP_INSERTVITUALROUTE");
                sqlBusRouteCommand.Connection = sqlBusRouteConnection;
                sqlBusRouteCommand.CommandType = CommandType.StoredProcedure;
                sqlBusRouteCommand.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = BusStopID_Begin;
                sqlBusRouteCommand.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = BusStopID_End;
                sqlBusRouteCommand.Parameters.Add(new SqlParameter("@DISTANCE", SqlDbType.Float)).Value = strDistance;
                sqlBusRouteCommand.Parameters.Add(new SqlParameter("@TIME", SqlDbType.Float)).Value = strTimeTravel;
                SqlDataAdapter sqlBusRouteDA = new SqlDataAdapter(sqlBusRouteCommand);
                // Fill serves only to execute the procedure; the filled table is discarded.
                sqlBusRouteDA.Fill(dtb);
                return "";
            }
            catch (SqlException e)
            {
                return e.Message;
            }
        }//end CreateWalkingRouteDA
    }//end class
}// end
