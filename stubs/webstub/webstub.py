#!/usr/bin/env python3
"""Stand-in for the web sites the program reads, which can't be reached here.

- the episode guide (the program asks http://epguides.com/<ShowName>/): a page listing the show's
  episodes, one line each, from shows.csv (show;season;episode;title); 404 for an unknown show;
- the weekly chart page, for any date, at any path under /charts/ (the date is taken from the
  path's digits, dd.mm.yyyy), listing the entries of charts.csv with links to their host pages;
- the file hosts' pages, under /yourfiles.to/<id> and /shareplace.com/<id>, carrying the file's
  address the way the program reads it, or the hosts' not-found text for an unknown id or a row
  with no file name; a row naming another host links a page that answers 404;
- the file itself, under /files/<id>?...&name=<file name>, made from its name, with its length.

Usage: webstub.py [port] [data folder]   (defaults: 80 and the folder of this script)
"""
import csv
import html
import os
import re
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DATA = os.path.dirname(os.path.abspath(__file__))
NOT_FOUND_TEXT = "Die angefragte Datei wurde nicht gefunden."


def read_rows(name):
    with open(os.path.join(DATA, name), encoding="utf-8", newline="") as f:
        return [row for row in csv.reader(f, delimiter=";") if row and not row[0].startswith("#")]


def show_key(name):
    return name.replace(" ", "").lower()


def episode_page(show):
    rows = [r for r in read_rows("shows.csv") if show_key(r[0]) == show_key(show)]
    if not rows:
        return None
    lines = []
    for n, (name, season, episode, title) in enumerate(rows, 1):
        # the guide's own layout: number, then season (width 4) and episode (width 2)
        lines.append('%3d.%4s-%2s        <a href="/%s/%s-%s.html">%s</a>'
                     % (n, season, episode, show_key(name), season, episode, html.escape(title)))
    return ("<html><head><title>%s</title></head><body><pre>\n%s\n</pre></body></html>\n"
            % (html.escape(rows[0][0]), "\n".join(lines)))


def chart_rows(base, kind):
    rows = []
    for entry, pos, title, host, ident, _ in read_rows("charts.csv"):
        if entry == kind:
            rows.append('<tr><td><font class="a1">%s</font></td><td><font class="a2">%s</font></td>'
                        '<td><font class="a3"><a href="%s/%s/%s" target="_blank">Download</a></font></td></tr>'
                        % (pos, html.escape(title, quote=False), base, host, ident))
    return "\n".join(rows)


def chart_page(base, path):
    digits = re.findall(r"\d+", path)
    date = ".".join(digits[-3:]) if len(digits) >= 3 else ""
    head = '<tr><th>Platz</th><th>Titel</th><th>Link</th></tr>'
    return ('<html><head><link rel="stylesheet" href="cp.css"></head><body>\n'
            '<h1>Single-Charts Neueinsteiger vom %s</h1>\n'
            '<!-- Anfang Neueinsteiger -->\n<table>\n%s\n%s\n</table>\n<!-- Ende Neueinsteiger -->\n'
            '<h2>Wiedereinsteiger</h2>\n'
            '<!-- Anfang Wiedereinsteiger -->\n<table>\n%s\n%s\n</table>\n<!-- Ende Wiedereinsteiger -->\n'
            '</body></html>\n' % (date, head, chart_rows(base, "new"), head, chart_rows(base, "return")))


def host_page(base, host, ident):
    for _, _, _, row_host, row_ident, file_name in read_rows("charts.csv"):
        if row_host == host and row_ident == ident and file_name:
            address = "%s/files/%s?id=%s&name=%s" % (base, ident, ident, urllib.parse.quote(file_name))
            # each host hides the address in its own way; the program undoes it
            if host == "yourfiles.to":
                address = address.replace("/files/", "/files/dumdidum")
            else:
                address = "vvvvvvvvv" + urllib.parse.quote(address.replace("?", "?teletubbies"), safe="") + "lllllllll"
            return "<html><body><script>var f = 'http://http:/%s';</script></body></html>\n" % address
    return "<html><body>%s</body></html>\n" % NOT_FOUND_TEXT


def file_content(name):
    return ("ID3 stand-in file: %s\n" % name).encode("utf-8") * 64


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        path = urllib.parse.unquote(url.path)
        base = "http://" + (self.headers.get("Host") or "localhost")
        parts = [p for p in path.split("/") if p]
        body = None
        if parts and parts[0] == "charts":
            body = chart_page(base, path)
        elif len(parts) == 2 and parts[0] in ("yourfiles.to", "shareplace.com"):
            body = host_page(base, parts[0], parts[1])
        elif len(parts) == 2 and parts[0] == "files":
            name = urllib.parse.parse_qs(url.query).get("name", ["file"])[0]
            self.send(200, file_content(name), "audio/mpeg")
            return
        elif len(parts) == 1:
            body = episode_page(parts[0])
        if body is None:
            self.send(404, b"<html><body>404 Not Found</body></html>", "text/html")
        else:
            self.send(200, body.encode("utf-8"), "text/html; charset=utf-8")

    def send(self, status, data, content_type):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 80
    if len(sys.argv) > 2:
        DATA = os.path.abspath(sys.argv[2])
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
