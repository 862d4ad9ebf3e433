"""Stand-in for the maker's support web site, which cannot be reached here.

Serves a folder of static files on 127.0.0.1: the support page (index.html), the manual
(manual/), the bug-report page (report/, given ?app=...&version=...) and the version files
version/<AppName>.txt that the version check reads (first line: newest version, then notes).
Usage: python3 serve.py [port, default 8099] [folder, default www beside this script]
"""
import functools
import http.server
import os
import sys

port = int(sys.argv[1]) if len(sys.argv) > 1 else 8099
root = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")
handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=root)
http.server.ThreadingHTTPServer(("127.0.0.1", port), handler).serve_forever()
