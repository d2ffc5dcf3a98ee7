/*
 * Plain property bag for one bus stop: an ID, a name, two coordinates and an integer status, each
 * property reading and writing its own private field with no checks. Unlike UpdateMapDTO, the
 * coordinates are float, which keeps only about seven significant digits.
 */
using System;

namespace BusMapProject.BUS.DataTransferObject
{
    public class BusStopDTO
    {
        private String strBusStopID;

        public String BusStopID
        {
            get { return strBusStopID; }
            set { strBusStopID = value; }
        }
        private String strBusStopName;

        public String BusStopName
        {
            get { return strBusStopName; }
            set { strBusStopName = value; }
        }
        private float fBusStopCoorX;

        public float BusStopCoorX
        {
            get { return fBusStopCoorX; }
            set { fBusStopCoorX = value; }
        }
        private float fBusStopCoorY;

        public float BusStopCoorY
        {
            get { return fBusStopCoorY; }
            set { fBusStopCoorY = value; }
        }
        private int iBusStopStatus;

        public int BusStopStatus
        {
            get { return iBusStopStatus; }
            set { iBusStopStatus = value; }
        }

    }
}
