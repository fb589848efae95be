#!/usr/bin/env python3
"""Stand-in of the blog sites (www/passport/home/i.cnblogs.com, passport.csdn.net) for running and
testing the program here, where the real sites can't be reached. It is an HTTP proxy on 127.0.0.1:
the program reaches it through http_proxy/https_proxy, and it answers by the host and path asked
for; CONNECT is answered with TLS (the certificate that stubs/start makes). Every page is built
from blogs.json beside this file; posts published through it live until it stops. The sign-in
pages are a plain stand-in of a sign-in service: accounts and the captcha's code come from the data.

    python3 stubs/blogsite.py [PORT [CERT KEY]]
"""
import datetime, hashlib, html, json, os, secrets, ssl, struct, sys, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "blogs.json"), encoding="utf-8"))
SITE = "http://www.cnblogs.com"
PAGE = 2  # posts on a tag's page
CATEGORY_FIELD = "Editor$Edit$APOptions$Advancedpanel1$cklCategories$"
issued = set()  # captcha ids, csdn lt values
sessions = {}  # cnblogs cookie -> blog


def png(seed, width=40, height=20):
    """A real PNG image of one colour taken from seed."""
    r, g, b = hashlib.md5(seed.encode()).digest()[:3]
    chunk = lambda kind, data: struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    rows = (b"\0" + bytes((r, g, b)) * width) * height
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def page(title, body):
    return "<html><head><meta charset='utf-8'><title>%s</title></head><body>%s</body></html>" % (title, body)


def post_url(blog, post):
    return "%s/%s/p/%d.html" % (SITE, blog, post["id"])


def month_of(post):
    year, month, _ = post["date"].split("-")
    return "%s/%s" % (year, month), "%d年%d月" % (int(year), int(month))


def tag_url(blog, tag):
    return "%s/%s/tag/%s/" % (SITE, blog, quote(tag))


def simple(blog):
    """A blog of the simple theme: its post lists have no heading and its pager shows page numbers only."""
    return DATA["blogs"][blog].get("theme") == "simple"


def entry_list(blog, title, posts):
    items = "".join("<div class='entrylistPosttitle'><a href='%s'>%s</a></div>" % (post_url(blog, p), html.escape(p["title"]))
                    for p in posts)
    heading = "" if simple(blog) else "<h1 class='entrylistTitle'>%s</h1>" % html.escape(title)
    return page(title, "<div class='entrylist'>%s%s</div>" % (heading, items))


def tag_page(blog, tag, number):
    posts = [p for p in DATA["blogs"][blog]["posts"] if tag in p["tags"]]
    if not posts:
        return None
    pages = (len(posts) + PAGE - 1) // PAGE
    links = "".join("<div class='PostList'><a href='%s'>%s</a></div>" % (post_url(blog, p), html.escape(p["title"]))
                    for p in posts[(number - 1) * PAGE:number * PAGE])
    numbers = " ".join(str(i) for i in range(1, pages + 1))
    pager = "<div class='Pager'>%s</div>" % (numbers if simple(blog) else "共%d页: %s" % (pages, numbers)) if pages > 1 else ""
    return page(tag, "<div id='myposts'><h3 class='myposts_title'>%s</h3>%s</div>%s" % (html.escape(tag), links, pager))


def www(path, query):
    """The blogs on www.cnblogs.com."""
    parts = [unquote(p) for p in path.strip("/").split("/")]
    if path == "/aggsite/ExpertBlogs":
        return page("推荐博客", "<ul>%s</ul>" % "".join("<li><a href='/%s/'>%s</a></li>" % (name, html.escape(b["title"]))
                                                   for name, b in DATA["blogs"].items()))
    blog = DATA["blogs"].get(parts[0])
    if blog is None:
        return None
    name, rest, posts = parts[0], parts[1:], blog["posts"]
    if rest == ["mvc", "blog", "sidecolumn.aspx"]:
        categories = "".join("<li><a href='%s/%s/category/%s.html'>%s</a></li>" % (SITE, name, cid, html.escape(title))
                             for cid, title in blog["categories"].items())
        months = sorted({month_of(p) for p in posts}, reverse=True)
        archive = "".join("<li><a href='%s/%s/archive/%s.html'>%s</a></li>" % (SITE, name, key, title) for key, title in months)
        return page("sidecolumn", "<div class='catListPostCategory'><ul>%s</ul></div><div class='catListPostArchive'><ul>%s</ul></div>"
                    % (categories, archive))
    if rest == ["tag"]:
        tags = sorted({t for p in posts for t in p["tags"]})
        rows = "".join("<tr><td><a href='%s'>%s</a></td></tr>" % (tag_url(name, t), html.escape(t)) for t in tags)
        return page("标签", "<div id='taglist'><table id='MyTag1_dtTagList'>%s</table></div>" % rows)
    if len(rest) in (2, 3) and rest[0] == "tag" and rest[2:] in ([], ["default.html"]):
        return tag_page(name, rest[1], int(query.get("page", ["1"])[0]))
    if len(rest) == 2 and rest[0] == "category" and rest[1][:-5] in blog["categories"]:
        return entry_list(name, blog["categories"][rest[1][:-5]], [p for p in posts if p["category"] == rest[1][:-5]])
    if len(rest) == 3 and rest[0] == "archive":
        key = rest[1] + "/" + rest[2][:-5]
        chosen = [p for p in posts if month_of(p)[0] == key]
        return entry_list(name, month_of(chosen[0])[1], chosen) if chosen else None
    if len(rest) == 2 and rest[0] == "p":
        for p in posts:
            if "%d.html" % p["id"] == rest[1] and not p.get("missing"):
                return page(html.escape(p["title"]), "<h1 class='postTitle'><a id='cb_post_title_url' href='%s'>%s</a></h1>"
                            "<div class='postBody'><div id='cnblogs_post_body'>%s</div></div><div class='postDesc'>posted @ %s %s</div>"
                            % (post_url(name, p), html.escape(p["title"]), p["html"], p["date"], name))
    if len(rest) == 2 and rest[0] == "img" and any("/%s/img/%s" % (name, rest[1]) in p["html"] for p in posts):
        return png(path)
    return None


def login_page():
    vcid = secrets.token_hex(8)
    issued.add(vcid)
    return page("用户登录 - 博客园", "<form method='post'><h2>用户登录</h2>"
                "<input type=\"hidden\" name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"%s\" />"
                "<input type=\"hidden\" name=\"__EVENTVALIDATION\" id=\"__EVENTVALIDATION\" value=\"%s\" />"
                "<input type=\"hidden\" name=\"LBD_VCID_c_login_logincaptcha\" id=\"LBD_VCID_c_login_logincaptcha\" value=\"%s\" />"
                "<img id=\"c_login_logincaptcha_CaptchaImage\" src=\"/BotDetectCaptcha.ashx?t=%s\" />"
                "<input name='tbUserName' /><input name='tbPassword' type='password' /><input name='CaptchaCodeTextBox' /></form>"
                % (secrets.token_hex(6), secrets.token_hex(6), vcid, vcid))


def editor_page(blog):
    cells = "".join("<tr><td><input type='checkbox' name='%s%d' value='%s' /><label>%s</label></td></tr>"
                    % (CATEGORY_FIELD, i, cid, html.escape(title)) for i, (cid, title) in enumerate(DATA["blogs"][blog]["categories"].items()))
    return page("编辑文章", "<form method='post'><input type=\"hidden\" name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"%s\" />"
                "<table id='Editor_Edit_APOptions_Advancedpanel1_cklCategories'>%s</table></form>" % (secrets.token_hex(6), cells))


def publish(blog, form):
    """Adds a post from the editor's form to the blog."""
    field = lambda key: form.get(key, [""])[0]
    posts, title = DATA["blogs"][blog]["posts"], field("Editor$Edit$txbTitle")
    if any(p["title"] == title for p in posts):
        return page("编辑文章", "<span id='Editor_Messages'>相同标题的内容已存在</span>")
    category = next((v[0] for k, v in form.items() if k.startswith(CATEGORY_FIELD)), "")
    tags = [t.strip() for t in field("Editor$Edit$Advanced$txbTag").replace("，", ",").split(",") if t.strip()]
    post = {"id": max(p["id"] for p in posts) + 1, "date": datetime.date.today().isoformat(), "category": category,
            "tags": tags, "title": title, "html": field("Editor$Edit$EditorBody")}
    posts.append(post)
    return page("发布成功", "<div>发布成功</div><a id='link_post_title' href='%s'>%s</a>" % (post_url(blog, post), html.escape(title)))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    tls_host = None

    def do_CONNECT(self):
        self.send_response(200, "Connection established")
        self.end_headers()
        conn = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.tls_host, self.connection = self.path.split(":")[0], conn
        self.rfile, self.wfile = conn.makefile("rb"), conn.makefile("wb", 0)
        self.close_connection = False
        while not self.close_connection:
            self.handle_one_request()

    def do_GET(self):
        self.answer(None)

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.answer(parse_qs(self.rfile.read(length).decode("utf-8"), keep_blank_values=True))

    def answer(self, form):
        url = urlsplit(self.path)
        host, path, query = self.tls_host or url.hostname, url.path, parse_qs(url.query)
        cookie = self.headers.get("Cookie") or ""
        blog = next((sessions[c.split("=", 1)[1]] for c in cookie.split("; ") if c.startswith(".CNBlogsCookie=")
                     and c.split("=", 1)[1] in sessions), None)
        body, headers = None, {}
        if host == "www.cnblogs.com":
            body = www(path, query)
        elif host == "passport.cnblogs.com" and path == "/BotDetectCaptcha.ashx":
            body = png(DATA["captcha"])
        elif host == "passport.cnblogs.com" and path == "/login.aspx":
            field = lambda key: (form or {}).get(key, [""])[0]
            account = next((a for a in DATA["accounts"]["cnblogs"] if a["user"] == field("tbUserName")
                            and a["password"] == field("tbPassword")), None)
            if account and field("CaptchaCodeTextBox") == DATA["captcha"] and field("LBD_VCID_c_login_logincaptcha") in issued:
                token = secrets.token_hex(16)
                sessions[token] = account["blog"]
                headers["Set-Cookie"] = ".CNBlogsCookie=%s; domain=.cnblogs.com; path=/" % token
                body = page("博客园 - 开发者的网上家园", "<a href='/'>首页</a>")
            else:
                body = login_page()
        elif host in ("home.cnblogs.com", "i.cnblogs.com") and blog is None:
            body = login_page()
        elif host == "home.cnblogs.com" and path == "/user/CurrentUserInfo":
            body = page(blog, "<div id='header_user_right'><a href='/u/%s/'>%s</a> <a href='/logout'>退出</a></div>" % (blog, blog))
        elif host == "i.cnblogs.com" and path == "/EditArticles.aspx":
            body = editor_page(blog) if form is None else publish(blog, form)
        elif host == "passport.csdn.net" and path == "/account/login":
            field = lambda key: (form or {}).get(key, [""])[0]
            if any(a["user"] == field("username") and a["password"] == field("password") for a in DATA["accounts"]["csdn"]) \
                    and field("lt") in issued:
                body = "<html><head></head><body onload=\"redirect_back();\"></body></html>"
            else:
                lt = "LT-" + secrets.token_hex(8)
                issued.add(lt)
                body = page("登录 - CSDN", "<form method='post'><input type=\"hidden\" name=\"lt\" value=\"%s\" />"
                            "<input type=\"hidden\" name=\"execution\" value=\"e1s1\" /></form>" % lt)
        self.send(body, headers)

    def send(self, body, headers):
        self.send_response(404 if body is None else 200)
        body = page("404", "<h1>404 Not Found</h1>") if body is None else body
        data = body if isinstance(body, bytes) else body.encode("utf-8")
        self.send_header("Content-Type", "image/png" if isinstance(body, bytes) else "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        for key, value in headers.items():
            self.send_header(key, value)
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


def serve(port, cert=None, key=None):
    """The stand-in bound to 127.0.0.1:port (0: a free port); serve_forever runs it."""
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.daemon_threads = True
    if cert:
        server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        server.tls.load_cert_chain(cert, key)
    return server


if __name__ == "__main__":
    serve(int(sys.argv[1]) if len(sys.argv) > 1 else 8777, *sys.argv[2:4]).serve_forever()
