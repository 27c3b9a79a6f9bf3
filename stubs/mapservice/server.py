# Stand-in for the map service behind BaseApp.GetPosttonPoints: geocodes an address from the
# place list in places.csv (the longest known place name the address contains).
# GET /geocode?address=... answers JSON:
#   {"status": "OK", "place": ..., "latitude": ..., "longitude": ...}
#   {"status": "NOT_FOUND", "message": ...}, or status ERROR for an empty address (HTTP 200)
import csv, json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, 'places.csv'), encoding='utf-8') as f:
    PLACES = [(r[0], float(r[1]), float(r[2])) for r in csv.reader(l for l in f if not l.startswith('#'))]


def geocode(address):
    found = [p for p in PLACES if p[0] in address]
    if not found:
        return {'status': 'NOT_FOUND', 'message': '无法定位该地址：' + address}
    name, lat, lng = max(found, key=lambda p: len(p[0]))
    return {'status': 'OK', 'place': name, 'latitude': lat, 'longitude': lng}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        address = parse_qs(url.query).get('address', [''])[0].strip()
        if url.path != '/geocode':
            code, body = 404, {'status': 'ERROR', 'message': 'not found'}
        elif not address:
            code, body = 200, {'status': 'ERROR', 'message': '地址不能为空'}
        else:
            code, body = 200, geocode(address)
        data = json.dumps(body, ensure_ascii=False).encode('utf-8')
        self.send_response(code)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8091
    ThreadingHTTPServer(('127.0.0.1', port), Handler).serve_forever()
