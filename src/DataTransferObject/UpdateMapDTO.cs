/*
 * Carries a search point and radius as text for ViewBusStopInCircleDA; UpdateVirtualRouteBL fills
 * it with round-trip formatted doubles and the 0.005 radius, and the SQL parameters convert them
 * to float.
 */
using System;

namespace BusMapProject.BUS.DataTransferObject
{
    public class UpdateMapDTO
    {
        private String strBusStopCoorX;

        public String BusStopCoorX
        {
            get { return strBusStopCoorX; }
            set { strBusStopCoorX = value; }
        }
        private String strBusStopCoorY;

        public String BusStopCoorY
        {
            get { return strBusStopCoorY; }
            set { strBusStopCoorY = value; }
        }
        private String strRadius;

        public String Radius
        {
            get { return strRadius; }
            set { strRadius = value; }
        }

    }
}
