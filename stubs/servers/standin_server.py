#!/usr/bin/env python3
# Stand-in for the two servers the program talks to, for running it on a test machine:
#  - the licence (activation) server that BRActivation.ActivateAsync POSTs its form to
#    (/api/activate.php). This stand-in ALWAYS refuses: it never grants a licence.
#  - the update server that ModuleUpdate reads from (/update/version.txt and
#    /update/BackupRoboSetup.exe), served from the folder given by --root.
# Python 3 standard library only. Binds 127.0.0.1 only; plain HTTP.
#
#   python3 standin_server.py --port 18480 --root ../bin/www
import argparse
import json
import os
import shutil
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

UPDATE_PREFIX = "/update/"
ACTIVATE_PATH = "/api/activate.php"


class StandInHandler(BaseHTTPRequestHandler):
    server_version = "StandIn/1.0"
    root = "."

    def log_message(self, fmt, *args):
        sys.stderr.write("[standin] %s %s\n" % (self.address_string(), fmt % args))

    def _send_json(self, status, obj):
        body = json.dumps(obj, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def _send_not_found(self):
        body = b"not found\n"
        self.send_response(404)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    # ---- licence server: every activation is refused ----
    def do_POST(self):
        path = urlsplit(self.path).path
        length = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(length) if length > 0 else b""
        if path != ACTIVATE_PATH:
            self._send_not_found()
            return

        form = parse_qs(raw.decode("utf-8", "replace"), keep_blank_values=True)
        key = form.get("license_key", [""])[0].strip()
        email = form.get("email", [""])[0].strip()

        if not key or not email:
            reply = {
                "success": False,
                "message": "ライセンスキーまたはメールアドレスが入力されていません。",
                "error_code": "missing_parameter",
            }
        else:
            reply = {
                "success": False,
                "message": "ライセンスキーを確認できませんでした。入力内容をご確認ください。",
                "error_code": "license_not_confirmed",
            }
        self._send_json(200, reply)

    # ---- update server: files from --root ----
    def do_GET(self):
        path = unquote(urlsplit(self.path).path)
        if not path.startswith(UPDATE_PREFIX):
            self._send_not_found()
            return
        name = path[len(UPDATE_PREFIX):]
        # Only a plain file name directly in the root folder.
        if not name or name != os.path.basename(name) or name in (".", ".."):
            self._send_not_found()
            return
        full = os.path.join(self.root, name)
        if not os.path.isfile(full):
            self._send_not_found()
            return

        if name.lower().endswith(".txt"):
            ctype = "text/plain; charset=utf-8"
        else:
            ctype = "application/octet-stream"
        with open(full, "rb") as f:
            size = os.fstat(f.fileno()).st_size
            self.send_response(200)
            self.send_header("Content-Type", ctype)
            self.send_header("Content-Length", str(size))
            self.end_headers()
            shutil.copyfileobj(f, self.wfile)


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description="licence-server (always refuses) and update-server stand-in")
    ap.add_argument("--port", type=int, default=18480)
    ap.add_argument("--root", default=os.path.join(here, "..", "bin", "www"),
                    help="folder served under /update/ (default: ../bin/www beside this script)")
    args = ap.parse_args()

    StandInHandler.root = os.path.abspath(args.root)
    httpd = ThreadingHTTPServer(("127.0.0.1", args.port), StandInHandler)
    sys.stderr.write("[standin] listening on http://127.0.0.1:%d/ (update root %s)\n"
                     % (args.port, StandInHandler.root))
    sys.stderr.flush()
    try:
        httpd.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        httpd.server_close()


if __name__ == "__main__":
    main()
