// The Google Maps stand-in. The Google Maps JavaScript API can't be reached from this machine, so
// this script defines just the google.maps members that the site's page scripts call. It draws
// plainly inside the map's div: markers, polygons and info windows, no tiles. A click gives the
// handlers the LatLng under the pointer, from the centre and zoom; the wheel zooms in and out; a
// route request is answered with the straight-line distance between its two points and the
// walking time over it.
(function () {
    var d2r = Math.PI / 180;
    var svgNs = 'http://www.w3.org/2000/svg';

    function LatLng(lat, lng) {
        this._lat = Number(lat);
        this._lng = Number(lng);
    }
    LatLng.prototype.lat = function () { return this._lat; };
    LatLng.prototype.lng = function () { return this._lng; };

    function Map(div, options) {
        var map = this;
        this._div = div;
        this._center = options.center;
        this._zoom = options.zoom;
        this._overlays = [];
        this._handlers = {};
        div.style.position = 'relative';
        div.style.overflow = 'hidden';
        div.style.background = '#e8e8e0';
        this._svg = document.createElementNS(svgNs, 'svg');
        this._svg.setAttribute('style', 'position:absolute;left:0;top:0;width:100%;height:100%');
        div.appendChild(this._svg);
        div.addEventListener('click', function (e) {
            var box = div.getBoundingClientRect();
            map._fire('click', [{ latLng: map._latLngAt(e.clientX - box.left, e.clientY - box.top) }]);
        });
        div.addEventListener('wheel', function (e) {
            e.preventDefault();
            var oldZoom = map._zoom;
            map._zoom = Math.max(0, Math.min(21, oldZoom + (e.deltaY < 0 ? 1 : -1)));
            if (map._zoom != oldZoom) {
                map._overlays.forEach(function (o) { o._draw(); });
                map._fire('zoom_changed', [oldZoom, map._zoom]);
            }
        });
    }
    // Degrees of longitude a pixel, as on Google's 256-pixel tiles; latitude shrinks by cos(lat).
    Map.prototype._scale = function () { return 360 / (256 * Math.pow(2, this._zoom)); };
    Map.prototype._latLngAt = function (x, y) {
        var k = this._scale();
        return new LatLng(this._center.lat() - (y - this._div.clientHeight / 2) * k * Math.cos(this._center.lat() * d2r),
            this._center.lng() + (x - this._div.clientWidth / 2) * k);
    };
    Map.prototype._point = function (latLng) {
        var k = this._scale();
        return { x: this._div.clientWidth / 2 + (latLng.lng() - this._center.lng()) / k,
            y: this._div.clientHeight / 2 - (latLng.lat() - this._center.lat()) / (k * Math.cos(this._center.lat() * d2r)) };
    };
    Map.prototype._fire = function (name, args) {
        (this._handlers[name] || []).forEach(function (handler) { handler.apply(null, args); });
    };
    Map.prototype.getCenter = function () { return this._center; };
    Map.prototype.getBounds = function () {
        var southWest = this._latLngAt(0, this._div.clientHeight);
        return { getSouthWest: function () { return southWest; } };
    };

    // An overlay is drawn by _draw into its element, which setMap puts on a map or takes off.
    function setMap(map) {
        if (this._map) {
            this._map._overlays.splice(this._map._overlays.indexOf(this), 1);
            this._element.remove();
        }
        this._map = map;
        if (map) {
            map._overlays.push(this);
            (this._element.namespaceURI == svgNs ? map._svg : map._div).appendChild(this._element);
            this._draw();
        }
    }

    function Marker(options) {
        this._position = options.position;
        this._element = document.createElement('div');
        this._element.className = 'marker';
        this._element.setAttribute('style', 'position:absolute;width:12px;height:12px;margin:-12px 0 0 -6px;border-radius:6px 6px 0 6px;transform:rotate(45deg);background:#d33;border:1px solid #800');
        this.setMap(options.map);
    }
    Marker.prototype.setMap = setMap;
    Marker.prototype._draw = function () {
        var p = this._map._point(this._position);
        this._element.style.left = p.x + 'px';
        this._element.style.top = p.y + 'px';
    };

    function Polygon(options) {
        this._path = options.path;
        this._element = document.createElementNS(svgNs, 'polygon');
        this._element.setAttribute('style', 'stroke:' + options.strokeColor + ';stroke-opacity:' + options.strokeOpacity + ';stroke-width:' + options.strokeWeight
            + ';fill:' + options.fillColor + ';fill-opacity:' + options.fillOpacity);
    }
    Polygon.prototype.setMap = setMap;
    Polygon.prototype._draw = function () {
        var map = this._map;
        this._element.setAttribute('points', this._path.map(function (latLng) {
            var p = map._point(latLng);
            return p.x + ',' + p.y;
        }).join(' '));
    };

    function InfoWindow() {
        this._element = document.createElement('div');
        this._element.className = 'infowindow';
        this._element.setAttribute('style', 'position:absolute;transform:translate(-50%,-100%);margin-top:-18px;padding:4px 8px;background:#fff;border:1px solid #999;white-space:nowrap');
    }
    InfoWindow.prototype.setMap = setMap;
    InfoWindow.prototype.setOptions = function (options) { this._element.innerHTML = options.content; };
    InfoWindow.prototype.open = function (map, marker) {
        this._marker = marker;
        this.setMap(map);
    };
    InfoWindow.prototype._draw = Marker.prototype._draw;
    Object.defineProperty(InfoWindow.prototype, '_position', { get: function () { return this._marker._position; } });

    function DirectionsService() { }
    // Great-circle distance in metres, and the time in seconds to walk it at 5 km/h.
    DirectionsService.prototype.route = function (request, callback) {
        var a = request.origin, b = request.destination;
        var h = Math.pow(Math.sin((b.lat() - a.lat()) * d2r / 2), 2)
            + Math.cos(a.lat() * d2r) * Math.cos(b.lat() * d2r) * Math.pow(Math.sin((b.lng() - a.lng()) * d2r / 2), 2);
        var metres = 2 * 6371000 * Math.asin(Math.sqrt(h));
        var leg = { distance: { value: Math.round(metres) }, duration: { value: Math.round(metres / (5000 / 3600)) } };
        setTimeout(function () { callback({ routes: [{ legs: [leg] }] }, 'OK'); }, 0);
    };

    function DirectionsRenderer() { }
    DirectionsRenderer.prototype.setMap = function (map) { this._map = map; };

    window.google = { maps: {
        LatLng: LatLng, Map: Map, Marker: Marker, Polygon: Polygon, InfoWindow: InfoWindow,
        DirectionsService: DirectionsService, DirectionsRenderer: DirectionsRenderer,
        MapTypeId: { ROADMAP: 'roadmap' },
        DirectionsStatus: { OK: 'OK' },
        DirectionsTravelMode: { WALKING: 'WALKING' },
        event: {
            addDomListener: function (target, name, handler) {
                if (target instanceof Map) {
                    (target._handlers[name] = target._handlers[name] || []).push(handler);
                } else {
                    target.addEventListener(name, handler);
                }
            }
        }
    } };
})();
