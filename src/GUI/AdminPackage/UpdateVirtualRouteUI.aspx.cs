/*
 * On each load, the page rebuilds the shared route list from the bus-stop rows and emits a script
 * that sets up a Google map. When the script's calSimulatedRoute function runs, it asks the
 * Directions service for a walking route for each stop pair. Each successful reply sends the
 * distance in kilometres and the time in minutes back through PageMethods to
 * GetDistanceAndTimeTravel, which stores them through CreateWalkingRouteBL. UpdateMap_Click
 * reloads the page, which starts this cycle again.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Services;
using System.Web;
using System.Collections;
using System.Data;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusMapProject.BUS.BusinessLogic;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class UpdateVirtualRouteUI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String strErr = "";
            String strMessageLog = "";
            // The list is reached through its type rather than an instance, so it outlives the
            // request; clearing it first stops a reload from emitting pairs left from an earlier
            // load.
            UpdateMapBL.arrVirtualRoute.Clear();
            // A null table marks failure, with the reason in strErr; it is encoded for JavaScript
            // so quotes in the message cannot break the alert string.
            DataTable dt = BusStopBL.LoadBusStopBL(ref strErr);
            if (dt == null)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "UpdateMap", "<script language=javascript>alert('" + HttpUtility.JavaScriptStringEncode(strErr) + "');</script>");
                return;
            }

            foreach (DataRow dr in dt.Rows)
            {
                // arrVirtualRoute is the list read after this loop, so routes built from these
                // rows must be added to it here.
                UpdateMapBL.UpdateVirtualRouteBL(ref strMessageLog, dr);
            }

            // Uses the same key as the error block, but only one of the two is ever registered
            // because the error path returns first.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "UpdateMap", AddingVirtualRoute(UpdateMapBL.arrVirtualRoute));
        }

        /// <summary>
        /// Builds a single script string: fixed map setup, then one request block per route written
        /// inside calSimulatedRoute, then its closing part; with two routes, i takes 0 and 1,
        /// filling org[0]/des[0] and org[1]/des[1].
        /// </summary>
        public string AddingVirtualRoute(ArrayList _arrVirtualRoute)
        {
            StringBuilder arrsb = new StringBuilder();
            arrsb.Append("<script>");
            arrsb.Append(
                @"
                    var centerLatitude = 10.779622500015304;
                    var centerLongitude = 106.68488502502441;
                    var startZoom = 13;
                    var _map;

                    function OnSuccess(response, userContext, methodName) {
                        
                    }
                    function OnError(error) {
                        alert(error.get_message());
                    }

                    function initialize() {
                        //Create a Map
                       
                        var myOptions = 
                        {
                            zoom: 13,
                            center: new google.maps.LatLng(centerLatitude, centerLongitude),
                            mapTypeId: google.maps.MapTypeId.ROADMAP,
                            streetViewControl: false,
                            styles: 
                            [
                                {
                                    featureType: 'transit',
                                    stylers: 
                                    [
                                        { visibility: 'off' }
                                    ]
                                }
                            ]
                        };
                        _map = new google.maps.Map(document.getElementById('mapDiv'), myOptions);
                        
                       
                    }
                    google.maps.event.addDomListener(window, 'load', initialize);  
                    var directionsService = new google.maps.DirectionsService();
                    var directionsDisplay = new google.maps.DirectionsRenderer();
                    
                    function calSimulatedRoute()
                    {
                        directionsDisplay.setMap(_map);
                        var org = [];
		                var des = [];
		                var busstop1 = [];
		                var busstop2 = [];
                ");

            int i = 0;
            foreach (cVirtualRoute item in _arrVirtualRoute)
            {
                // The stop IDs are written into each callback as literal text rather than as
                // shared JavaScript variables, so every asynchronous reply posts the pair it was
                // requested for.
                arrsb.Append(@"
                        org[" + i + "]= new google.maps.LatLng(" + item.BusStop_Begin_CoorX + "," + item.BusStop_Begin_CoorY + @");
                        des[" + i + "] = new google.maps.LatLng(" + item.BusStop_End_CoorX + "," + item.BusStop_End_CoorY + @");
                        request = {
                            origin: org[" + i + @"],
                            destination: des[" + i + @"],
                            travelMode: google.maps.DirectionsTravelMode.WALKING
                        };

                        directionsService.route(request, function (response, status) {
                            if (status == google.maps.DirectionsStatus.OK) {
                                
                                //alert(response.routes[0].legs[0].distance.value/1000 + ' km & ' + response.routes[0].legs[0].duration.value/60 + ' minutes');
                                var distance = response.routes[0].legs[0].distance.value/1000;
                                var time = response.routes[0].legs[0].duration.value/60;
                                PageMethods.GetDistanceAndTimeTravel(" + "'" + item.BusStop_Begin + "','" + item.BusStop_End + @"',distance,time,OnSuccess, OnError);
                            }
                        });
                ");
            }
            // This closing brace ends calSimulatedRoute, which was opened in the fixed text above,
            // so the function is still valid for an empty list and then only shows the alert.
            arrsb.Append("alert('Update Successful')}");
            arrsb.Append("</script>");

            return arrsb.ToString();
        }
        /// <summary>
        /// Called from the browser through PageMethods, and static as page methods must be; a leg
        /// of 1500 m taking 900 s arrives as distance 1.5 and time 15.
        /// </summary>
        [WebMethod]
        public static void GetDistanceAndTimeTravel(string BusStopID_Begin, string BusStopID_End, string strDistance, string strTimeTravel)
        {
            String strMessageLog = UpdateMapBL.CreateWalkingRouteBL(BusStopID_Begin, BusStopID_End, strDistance, strTimeTravel);
            // A failed insert is thrown back to the page, whose OnError then shows the message.
            if (strMessageLog != "")
                throw new Exception(strMessageLog);
        }
        /// <summary>
        /// The session value is stored before the redirect so that it is available on the new GET,
        /// which runs Page_Load again and rebuilds the route script.
        /// </summary>
        protected void UpdateMap_Click(object sender, EventArgs e)
        {
            Session["ToolBox"] = "updatemap";
            Response.Redirect(HttpContext.Current.Request.Url.AbsoluteUri);
        }

    }
}
