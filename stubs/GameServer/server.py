#!/usr/bin/env python3
"""Stand-in for the game's web server (the version check and the hall of fame), for this machine.

POST .../version.php   fields version, hash: answers "up-to-date" when version is the current one,
                       else the current (newer) version string.
POST .../highscore.php the hall-of-fame entry that HighScore posts: kept in the scores file, answers "ok".
Usage: server.py [--port 8765] [--current v.1.0.62] [--scores FILE]
"""
import argparse
import http.server
import urllib.parse

parser = argparse.ArgumentParser()
parser.add_argument('--port', type=int, default=8765)
parser.add_argument('--current', default='v.1.0.62')
parser.add_argument('--scores', default='scores.txt')
args = parser.parse_args()


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        length = int(self.headers.get('Content-Length', 0))
        fields = {k: v[0] for k, v in urllib.parse.parse_qs(self.rfile.read(length).decode(), keep_blank_values=True).items()}
        if self.path.endswith('/version.php'):
            answer = 'up-to-date' if fields.get('version') == args.current else args.current
        elif self.path.endswith('/highscore.php'):
            with open(args.scores, 'a', encoding='utf-8') as f:
                f.write('\t'.join(f'{k}={v}' for k, v in sorted(fields.items())) + '\n')
            answer = 'ok'
        else:
            self.send_error(404)
            return
        body = answer.encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(('127.0.0.1', args.port), Handler).serve_forever()
