/*
 * Renders the public map page by injecting one client script that builds a Google Map in the
 * element 'mapDiv'. Two image buttons store a tool mode in Session["ToolBox"] and redirect to the
 * same URL. On the next load JScriptExec reads that mode, loads the bus stops through BusStopBL
 * when it is "lookup", and registers the script that InitilizeMap builds. In lookup mode a click
 * draws a circle and shows the stops inside it; in default mode a click drops a marker with an
 * info window. The mode stays in the session until another button changes it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS;
using BusMapProject.BUS.BusinessLogic;
using System.Data;

namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public partial class DefaultU : System.Web.UI.Page
    {
        /// <summary>
        /// Receives the data layer's error text through the ref parameter; it stays empty unless
        /// the stop load fails.
        /// </summary>
        private string strBusStopMessageLog = "";
        /// <summary>
        /// Filled by JScriptExec in lookup mode and read by InitilizeMap while it writes
        /// loadPoints, so JScriptExec must fill it first; a failed load sets it to null. Fields
        /// last one request, since ASP.NET creates a new page instance for each.
        /// </summary>
        private DataTable dtbBusStop = new DataTable();

        /// <summary>
        /// Runs on every request, postbacks included; on a button postback it still sees the mode
        /// stored before the click, because control click handlers run after Page_Load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            JScriptExec();
        }



        /// <summary>
        /// Saves the lookup mode, then redirects to the same URL so that a fresh request runs
        /// Page_Load with the new value; without the redirect this postback would render the old
        /// mode's script.
        /// </summary>
        protected void LookUp_Click(object sender, ImageClickEventArgs e)
        {
            Session["ToolBox"] = "lookup";
            // Response.Redirect with one argument ends the current response, so nothing after it
            // renders in this request.
            Response.Redirect(HttpContext.Current.Request.Url.AbsoluteUri);
        }

        /// <summary>
        /// Same pattern as LookUp_Click, switching back to the plain map where a click drops a
        /// marker.
        /// </summary>
        protected void Default_Click(object sender, ImageClickEventArgs e)
        {
            Session["ToolBox"] = "default";
            Response.Redirect(HttpContext.Current.Request.Url.AbsoluteUri);
        }


        /// <summary>
        /// Chooses the script from the session mode. "lookup" loads all stops first; if that load
        /// fails, only an alert with the error text is registered and no map script. A missing,
        /// empty or "default" value gives the plain map; any other value registers no script at
        /// all.
        /// </summary>
        public void JScriptExec()
        {
            // The as cast yields null both when the key was never set and when it holds a
            // non-string value.
            string _strSessionValue = Session["ToolBox"] as string;
            string _script;
            // Exact, case-sensitive comparison with the value the click handlers store.
            if (_strSessionValue == "lookup")
            {
                dtbBusStop = BusStopBL.LoadBusStopBL(ref strBusStopMessageLog);
                // Null is the data layer's failure signal; an empty table would instead still draw
                // a map, just with no stops.
                if (dtbBusStop == null)
                {
                    // JavaScriptStringEncode escapes quotes, backslashes and line breaks in the
                    // message so it cannot end the single-quoted alert string early.
                    _script = "<script language=javascript>alert('" + HttpUtility.JavaScriptStringEncode(strBusStopMessageLog) + "');</script>";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "script", _script);
                }
                else
                {
                    // RegisterClientScriptBlock emits the block near the top of the form, before
                    // 'mapDiv' exists, which is why the script defers its setup to the window load
                    // event instead of running at once.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "InitializeMap", InitilizeMap("lookup"));
                }
            }
            else if (_strSessionValue == "" || _strSessionValue == null || _strSessionValue == "default")
            {
                // A null or empty value, as when the key was never set in this session, falls here
                // too, so the plain map is the starting mode.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "InitializeMap", InitilizeMap("default"));
            }
        }


        /// <summary>
        /// Builds the whole script block as one string. "lookup" emits the circle-search code and
        /// writes every loaded stop into it; "default" emits only the marker-on-click map. Any
        /// other argument yields an empty script element.
        /// </summary>
        public string InitilizeMap(String strToolBox)
        {
            System.Text.StringBuilder strJScript = new System.Text.StringBuilder();
            // The tags are written here, which matches the RegisterClientScriptBlock overload used
            // above, since that overload adds no tags of its own.
            strJScript.Append("<script>");

            // Both branches share the center, zoom 13, a road map with transit features hidden and
            // Street View off, and an identical calSimulatedRoute. That function asks the
            // Directions service for a walking route from a fixed origin to a fixed destination
            // through two stopovers and, on an OK status, alerts the first leg's distance in
            // meters and duration in seconds.
            if (strToolBox == "lookup")
            {

                // Globals and helpers for the circle search. drawCircle turns a radius in miles
                // into degrees: circleLat = radius / 3963 * r2d, about 0.01446 degrees for 1 mile,
                // and circleLng divides that by cos(lat) because longitude degrees shrink away
                // from the equator. It walks points + 2 vertices at theta = i * PI / 32 for 64
                // points, so vertices 64 and 65 repeat the start and close the ring. Vertex 0 lies
                // due east of the center, so _circleradius becomes circleLng squared. Old circles
                // are removed before the new one is added, leaving at most one on the map.
                strJScript.Append(@"
                var _map;
                var centerLatitude = 10.779622500015304;
                var centerLongitude = 106.68488502502441;
                var startZoom = 13;
                var _BusCoorX = new Array();
                var _BusCoorY = new Array();
                var _BusCoorIndex=0;
                var pointNum = 64; //64 point to draw a circle
                var _radius = 1; // radius dùng để tính tỷ lệ
                var _offset = 0.0113155;
                var _lat;
                var _lng;
                var _zoomlevel;
                var _deviation = 1; // phương sai khoảng cách từ tâm ra biên của các level
                var chkDrawLayer = 0; //Kiểm tra đã vẽ circle chưa
                var _distanceatlevel13 = 0.087890625; // This is the distance from the center to the left edge in degrees at zoom level 13.
                var _circleradius;  // radius thực
                var d2r = Math.PI / 180;   // degrees to radians: 1 rad = ? độ
                var r2d = 180 / Math.PI;   // radians to degrees: 1 độ = ? rad
                var EarthsRadius = 3963; // 3963 is the radius of the earth in miles
                var _circleArr = [];
                var _markerArr = [];

                function drawCircle(radius, points, lat, lng, map) {

                    var circleLat = (radius / EarthsRadius) * r2d;
                    var circleLng = circleLat / Math.cos(lat * d2r);
                    var mapCordinates = new Array();
                    for (var i = 0; i < (points + 2); i++) {
                        var theta = Math.PI * (i / (points / 2));
                        var vertexLng = lng + (circleLng * Math.cos(theta));
                        var vertexLat = lat + (circleLat * Math.sin(theta));
                        mapCordinates.push(new google.maps.LatLng(vertexLat, vertexLng));
                    }
                    //Tính circle radius
                    _circleradius = (mapCordinates[0].lat() - lat) * (mapCordinates[0].lat() - lat) + (mapCordinates[0].lng() - lng) * (mapCordinates[0].lng() - lng);
                    deleteCircleOverlays();
                    var circle = new google.maps.Polygon({
                        path: mapCordinates,
                        strokeColor: '#6671FA',
                        strokeOpacity: 0.8,
                        strokeWeight: 2,
                        fillColor: '#B5C8EF',
                        fillOpacity: 0.5
                    });
                    circle.setMap(map);
                    _circleArr.push(circle);
                    chkDrawLayer = 1;
                }
                
                function deleteCircleOverlays() {
                    if (_circleArr) {
                        for (i in _circleArr) {
                            _circleArr[i].setMap(null);
                        }
                        _circleArr.length = 0;
                    }
                }

                function deleteMarkerOverlays() {
                    if (_markerArr) {
                        for (i in _markerArr) {
                            _markerArr[i].setMap(null);
                        }
                        _markerArr.length = 0;
                    }
                }

                function loadPoints()
                {");

                // The C# loop writes the body of loadPoints: one pair of assignments per stop row,
                // then the row count into _BusCoorIndex. Every stop is embedded in the page, so
                // the page grows with the stop table.
                int iIndex = 0;
                foreach (DataRow drBusStop in dtbBusStop.Rows)
                {
                    // Column 2 goes into _BusCoorX and column 3 into _BusCoorY as quoted strings;
                    // a row holding 1.5 and 2.5 becomes _BusCoorX[0]='1.5';_BusCoorY[0]='2.5';.
                    // showMarkerWithinCircle, emitted next, clears old markers and marks each stop
                    // whose squared degree distance from the click, (X - lat)^2 + (Y - lng)^2, is
                    // below _circleradius, so column 2 is read as latitude and column 3 as
                    // longitude. JavaScript subtraction turns the quoted values back into numbers.
                    strJScript.Append("_BusCoorX["+iIndex+"]='"+drBusStop[2].ToString()+"';"+"_BusCoorY["+iIndex+"]='"+drBusStop[3].ToString()+"';");
                    iIndex++;
                }
                // initialize builds the map, fills the stop arrays and adds two listeners. A click
                // stores the point and scales the radius by the viewport: _deviation is the
                // center-to-west-edge span in degrees divided by 0.087890625, the span at zoom 13.
                // Zoom 13 thus gives a 1 mile circle, and one level closer, where the span halves,
                // 0.5 mile. A zoom change repeats the same scaling around the last click point,
                // but only once a first circle exists (chkDrawLayer is 1), since _lat and _lng are
                // unset before that.
                strJScript.Append("_BusCoorIndex="+iIndex+@"
                }

                function showMarkerWithinCircle(pointX,pointY,pointIndex,lat, lon, map, circleradius) {
                    deleteMarkerOverlays();

                    var checkCordinate;
                    for (var i = 0; i < pointIndex; i++) {
                        checkCordinate = (pointX[i] - lat) * (pointX[i] - lat) + (pointY[i] - lon) * (pointY[i] - lon);
                        if (checkCordinate < circleradius) {
                            var newlatlng = new google.maps.LatLng(pointX[i], pointY[i]);
                            var marker = new google.maps.Marker({
                                position: newlatlng,
                                map: map
                            });
                            _markerArr.push(marker);
                        } //end if
                    } //end for

                }

                function initialize() {
                    //Create a Map
                    var myOptions = {
                        zoom: 13,
                        center: new google.maps.LatLng(centerLatitude, centerLongitude),
                        mapTypeId: google.maps.MapTypeId.ROADMAP,
                        streetViewControl: false,
                        styles: [
                        {
                            featureType: 'transit',
                            stylers: [
                            { visibility: 'off' }
                            ]
                        }
                        ]
                    };
                    _map = new google.maps.Map(document.getElementById('mapDiv'), myOptions);
                    loadPoints();
                    //Draw Circle
                   google.maps.event.addDomListener(_map, 'click', function (event) {
                        _lat = event.latLng.lat();
                        _lng = event.latLng.lng();
                        var w = _map.getBounds().getSouthWest().lng(); //Lấy tọa độ lng của vùng biên bản đồ
                        var centerLng = _map.getCenter().lng(); // Lấy tọa độ lng ở giữa của bản đồ
                        var distance = centerLng - w; // Lấy khoảng cách từ giữa --> biên
                        _deviation = distance / _distanceatlevel13; // Tính tỷ lệ từ giữa ra biên
                        //Khi zoom tăng tên thì distance sẽ nhỏ xuống, ng lại tăng lên khi zoom nhỏ xuống
                        //alert(ylevel);

                        drawCircle(_radius * _deviation, pointNum, _lat, _lng, _map);
                        showMarkerWithinCircle(_BusCoorX,_BusCoorY,_BusCoorIndex, _lat, _lng, _map, _circleradius);
                    });

                    //zoom change
                    google.maps.event.addDomListener(_map, 'zoom_changed', function (oldLevel, newLevel) {
                        _zoomlevel = newLevel;
                        if (chkDrawLayer == 1) {
                            var w = _map.getBounds().getSouthWest().lng(); //Lấy tọa độ lng của vùng biên bản đồ
                            var centerLng = _map.getCenter().lng(); // Lấy tọa độ lng ở giữa của bản đồ
                            var distance = centerLng - w; // Lấy khoảng cách từ giữa --> biên
                            _deviation = distance / _distanceatlevel13; // Tính tỷ lệ từ giữa ra biên
                            //Khi zoom tăng tên thì distance sẽ nhỏ xuống, ng lại tăng lên khi zoom nhỏ xuống
                            drawCircle(_radius * _deviation, pointNum, _lat, _lng, _map);
                            showMarkerWithinCircle(_BusCoorX,_BusCoorY,_BusCoorIndex, _lat, _lng, _map, _circleradius);
                        }
                    });
                } //end function

                google.maps.event.addDomListener(window, 'load', initialize);
                    var directionsService = new google.maps.DirectionsService();
                    var directionsDisplay = new google.maps.DirectionsRenderer();
                    function calSimulatedRoute() {
                        directionsDisplay.setMap(_map);
                        var org = new google.maps.LatLng(31.742127, 119.337218);
                        var des = new google.maps.LatLng(33.742221, 119.337318);
                        var wp = [];
                        wp.push({ location: new google.maps.LatLng(32.442149, 119.337218), stopover: true });
                        wp.push({ location: new google.maps.LatLng(32.742250, 119.337329), stopover: true });
                    //    wp[3] = new google.maps.LatLng(32.742250, 119.337329);
                    //    wp[1] = new google.maps.LatLng(32.735347, 119.328485);
                    //    wp[2] = new google.maps.LatLng(32.735350, 119.328490);
                        var request = {
                    //        origin: 'Ca Mau',
                    //        destination: 'Da Nang',
                    //        waypoints: [{ location: 'An Giang' }, { location: 'Vinh Long' }, { location: 'Tay Ninh' }, { location: 'Ho Chi Minh' }, { location: 'Vung Tau' }, { location: 'Lam Dong' }, { location: 'Khanh Hoa' }, { location: 'Gia Lai' }, { location: 'Quang Ngai'}],
                            origin: org,
                            destination: des,
                            waypoints: wp,
                            travelMode: google.maps.DirectionsTravelMode.WALKING
                        };
                        directionsService.route(request, function (response, status) {
                            if (status == google.maps.DirectionsStatus.OK) {

                                //            // Display the distance:


                                //            document.getElementById('distance').innerHTML +=
                                //            response.routes[0].legs[0].distance.value + ' meters';

                                //            // Display the duration:
                                //            document.getElementById('duration').innerHTML +=
                                //            response.routes[0].legs[0].duration.value +' second's;

                    //            directionsDisplay.setDirections(response);
                                alert(response.routes[0].legs[0].distance.value + ' meters & ' + response.routes[0].legs[0].duration.value + ' seconds');
                            }
                        });
                    }  
            ");
            }
            else if (strToolBox == "default")
            {
                // Plain map with the same options as lookup mode; each click adds a new marker
                // with an info window showing fixed text, and earlier markers stay because nothing
                // removes them. It uses no stop data, so dtbBusStop may be empty here.
                strJScript.Append(@"
                    var centerLatitude = 10.779622500015304;
                    var centerLongitude = 106.68488502502441;
                    var startZoom = 13;
                    var _map;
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
                        
                        //allow the user to click the map to create a marker
                        var marker;
                        google.maps.event.addDomListener(_map, 'click', function (event) {
                                marker = new google.maps.Marker({
                                position: event.latLng,
                                map: _map
                            });
                            var infoWindow = new google.maps.InfoWindow();
                            infoWindow.setOptions({
                                content: 'Test hien thi !'
                            });
                            infoWindow.open(_map,marker);
                        });
                        
                    }
                    google.maps.event.addDomListener(window, 'load', initialize);  
                    var directionsService = new google.maps.DirectionsService();
                    var directionsDisplay = new google.maps.DirectionsRenderer();
                    function calSimulatedRoute() {
                        directionsDisplay.setMap(_map);
                        var org = new google.maps.LatLng(31.742127, 119.337218);
                        var des = new google.maps.LatLng(33.742221, 119.337318);
                        var wp = [];
                        wp.push({ location: new google.maps.LatLng(32.442149, 119.337218), stopover: true });
                        wp.push({ location: new google.maps.LatLng(32.742250, 119.337329), stopover: true });
                    //    wp[3] = new google.maps.LatLng(32.742250, 119.337329);
                    //    wp[1] = new google.maps.LatLng(32.735347, 119.328485);
                    //    wp[2] = new google.maps.LatLng(32.735350, 119.328490);
                        var request = {
                    //        origin: 'Ca Mau',
                    //        destination: 'Da Nang',
                    //        waypoints: [{ location: 'An Giang' }, { location: 'Vinh Long' }, { location: 'Tay Ninh' }, { location: 'Ho Chi Minh' }, { location: 'Vung Tau' }, { location: 'Lam Dong' }, { location: 'Khanh Hoa' }, { location: 'Gia Lai' }, { location: 'Quang Ngai'}],
                            origin: org,
                            destination: des,
                            waypoints: wp,
                            travelMode: google.maps.DirectionsTravelMode.WALKING
                        };
                        directionsService.route(request, function (response, status) {
                            if (status == google.maps.DirectionsStatus.OK) {

                                //            // Display the distance:


                                //            document.getElementById('distance').innerHTML +=
                                //            response.routes[0].legs[0].distance.value + ' meters';

                                //            // Display the duration:
                                //            document.getElementById('duration').innerHTML +=
                                //            response.routes[0].legs[0].duration.value +' second's;

                    //            directionsDisplay.setDirections(response);
                                alert(response.routes[0].legs[0].distance.value + ' meters & ' + response.routes[0].legs[0].duration.value + ' seconds');
                            }
                        });
                    }  
                ");
            }
            strJScript.Append("</script>");
            return strJScript.ToString();
        }
    }
}
