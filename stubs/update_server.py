#!/usr/bin/env python3
"""Stand-in for the update server, which is not part of the project.

Serves FOLDER on 127.0.0.1:PORT and computes its answers from that folder:
  vlist.php          the revisions of the version{N} subfolders, in numeric order, comma separated
  version{N}.php     the files under version{N}/, separated by '|', with '/' inside a path
  any other path     that file
Usage: python3 stubs/update_server.py FOLDER PORT
"""
import os
import re
import sys
from functools import partial
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class UpdateHandler(SimpleHTTPRequestHandler):
    def do_GET(self):
        name = self.path.split('?')[0].lstrip('/')
        listing = re.fullmatch(r'(version[\d.]+)\.php', name)
        if name == 'vlist.php':
            revisions = [d[len('version'):] for d in os.listdir(self.directory)
                         if re.fullmatch(r'version[\d.]+', d) and os.path.isdir(os.path.join(self.directory, d))]
            self.answer(','.join(sorted(revisions, key=float)))
        elif listing:
            root = os.path.join(self.directory, listing[1])
            files = [os.path.relpath(os.path.join(folder, f), root).replace(os.sep, '/')
                     for folder, _, names in os.walk(root) for f in names]
            self.answer('|'.join(sorted(files)))
        else:
            super().do_GET()

    def answer(self, text):
        body = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    folder, port = sys.argv[1], int(sys.argv[2])
    server = ThreadingHTTPServer(('127.0.0.1', port), partial(UpdateHandler, directory=folder))
    print(f'http://127.0.0.1:{port}/', flush=True)
    server.serve_forever()
