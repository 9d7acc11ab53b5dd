# Stand-in for the game's web server: serves the feed files beside it and answers /register, /event and /score.
# Usage: python3 server.py PORT [--no-banner]   (127.0.0.1 only)
import os, struct, sys, zlib
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

DIR = os.path.dirname(os.path.abspath(__file__))
PORT = int(sys.argv[1])
NO_BANNER = '--no-banner' in sys.argv
FEEDS = ('contest.json', 'odds.json', 'results.json', 'banner.json')

def png(w=512, h=256):
	rows = b''.join(b'\0' + (b'\xc8\x10\x2e' if y < h // 2 else b'\xff\xff\xff') * w for y in range(h))
	chunk = lambda t, d: struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d))
	return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', w, h, 8, 2, 0, 0, 0))
		+ chunk(b'IDAT', zlib.compress(rows, 9)) + chunk(b'IEND', b''))

BANNER = png()

class Handler(BaseHTTPRequestHandler):
	def do_GET(self):
		path = urlsplit(self.path).path
		name = path.lstrip('/')
		if path in ('/register', '/event', '/score'):
			print(self.path, flush=True)
			self.reply(b'OK', 'text/plain')
		elif path == '/banner.png':
			self.reply(BANNER, 'image/png')
		elif name in FEEDS:
			with open(os.path.join(DIR, name)) as f:
				text = f.read()
			if name == 'banner.json':
				text = text.replace('HOST', self.headers.get('Host') or '127.0.0.1:%d' % PORT)
				if NO_BANNER:
					text = text.replace('"kampanjebanner": true', '"kampanjebanner": false')
			self.reply(text.encode('ascii'), 'application/json')
		else:
			self.send_error(404)

	def reply(self, body, ctype):
		self.send_response(200)
		self.send_header('Content-Type', ctype)
		self.send_header('Content-Length', str(len(body)))
		self.end_headers()
		self.wfile.write(body)

	def log_message(self, *args):
		pass

print('serving on http://127.0.0.1:%d' % PORT, flush=True)
HTTPServer(('127.0.0.1', PORT), Handler).serve_forever()
