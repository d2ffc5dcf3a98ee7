/*
 * Loads the result of the SP_VIEWLISTBUSSTOP stored procedure into a new DataTable. A failure does
 * not throw: the exception message goes back through the ref log and the method returns null, so
 * callers must check for null before using the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BusMapProject.BUS.DataAccess
{
    public class BusStopDA
    {
        /// <summary>
        /// The BUS_demo connection string of Web.config.
        /// </summary>
        private static string strConn=System.Configuration.ConfigurationManager.ConnectionStrings["BUS_demo"].ConnectionString;
       public static DataTable LoadBusStopDA(ref string strMessageLog)
        {
            DataTable dtbBusStop = new DataTable();
            SqlConnection sqlBusStopConnection = new SqlConnection(strConn);
            SqlCommand sqlBusStopCommand = new SqlCommand("SP_VIEWLISTBUSSTOP");
            sqlBusStopCommand.Connection = sqlBusStopConnection;
            sqlBusStopCommand.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter sqlBusStopDA = new SqlDataAdapter(sqlBusStopCommand);
            try
            {
                // Fill opens the closed connection itself and closes it again afterwards, so no
                // explicit Open call is needed.
                sqlBusStopDA.Fill(dtbBusStop);
            }
            catch (Exception e)
            {
                strMessageLog = e.Message;
                return null;
            }
            return dtbBusStop;

        }//end LoadBusStopDA
    } //end class
} //end namespace
