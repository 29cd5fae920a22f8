#!/usr/bin/env python3
# A stand-in for the editor's update site (http://updates.example/), for tests and tries on
# this machine. It publishes the version given on its command line: GET / answers 200, and
# GET /files/fosse/ answers with that version as the body. It binds to 127.0.0.1 only; the
# editor reaches it as a proxy (http_proxy=http://127.0.0.1:PORT), so request lines carry the
# absolute URL, which is reduced to its path here.
#
#   python3 stubs/update_site.py VERSION [PORT]      (PORT defaults to 8765)
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit


class UpdateSite(BaseHTTPRequestHandler):
    def do_GET(self):
        path = urlsplit(self.path).path
        if path in ("", "/"):
            self.answer(200, b"")
        elif path == "/files/fosse/":
            self.answer(200, sys.argv[1].encode())
        else:
            self.answer(404, b"")

    def answer(self, status, body):
        self.send_response(status)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
    HTTPServer(("127.0.0.1", port), UpdateSite).serve_forever()
