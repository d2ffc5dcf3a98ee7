/*
 * Holds one walking link between two bus stops: their two IDs plus the begin and end coordinates,
 * all kept as strings. The page code builds its browser script from these values, turning the
 * coordinates into map points and the IDs into quoted arguments. Values are set once through the
 * constructor but can still be changed through the public setters.
 */
namespace BusMapProject.BUS.BusinessLogic
{
    public class cVirtualRoute
    {
        private string strBusStop_Begin;
        public string BusStop_Begin
        {
            get { return strBusStop_Begin; }
            set { strBusStop_Begin = value; }
        }
        private string strBusStop_End;
        public string BusStop_End
        {
            get { return strBusStop_End; }
            set { strBusStop_End = value; }
        }
        /// <summary>
        /// Used as the first, latitude argument of google.maps.LatLng in the generated script, with
        /// the matching CoorY as longitude.
        /// </summary>
        private string strBusStop_Begin_CoorX;
        public string BusStop_Begin_CoorX
        {
            get { return strBusStop_Begin_CoorX; }
            set { strBusStop_Begin_CoorX = value; }
        }
        private string strBusStop_Begin_CoorY;
        public string BusStop_Begin_CoorY
        {
            get { return strBusStop_Begin_CoorY; }
            set { strBusStop_Begin_CoorY = value; }
        }
        private string strBusStop_End_CoorX;
        public string BusStop_End_CoorX
        {
            get { return strBusStop_End_CoorX; }
            set { strBusStop_End_CoorX = value; }
        }
        private string strBusStop_End_CoorY;
        public string BusStop_End_CoorY
        {
            get { return strBusStop_End_CoorY; }
            set { strBusStop_End_CoorY = value; }
        }

        /// <summary>
        /// Arguments are stored in declaration order with no checks, so a null or empty value is
        /// kept and later appears as-is in the generated script.
        /// </summary>
        public cVirtualRoute(string _strBusStop_Begin, string _strBusStop_End, string _strBusStop_Begin_CoorX, string _strBusStop_Begin_CoorY, string _strBusStop_End_CoorX, string _strBusStop_End_CoorY)
        {
            this.strBusStop_Begin = _strBusStop_Begin;
            this.strBusStop_End = _strBusStop_End;
            this.strBusStop_Begin_CoorX = _strBusStop_Begin_CoorX;
            this.strBusStop_Begin_CoorY = _strBusStop_Begin_CoorY;
            this.strBusStop_End_CoorX = _strBusStop_End_CoorX;
            this.strBusStop_End_CoorY = _strBusStop_End_CoorY;
        }
    }
}
