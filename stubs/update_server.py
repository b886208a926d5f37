#!/usr/bin/env python3
# Stand-in for the update server http://updates.example/program/, reached as an HTTP proxy.
# Usage: update_server.py PORT FOLDER
# A request for http://updates.example/program/NAME is answered with the file FOLDER/NAME, or 404.
import http.server, os, sys

PREFIX = "http://updates.example/program/"


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        name = self.path[len(PREFIX):] if self.path.startswith(PREFIX) else ""
        path = os.path.join(sys.argv[2], name)
        if not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
