#!/usr/bin/env python3
"""Stand-in for the outside web sites ZalriRix reads: the affiliate networks' sign-in and report
pages (hosts and forms as Resource/Data/Repository.xml describes them), the Bank of Canada
currency converter and the product home (updates, news). It is an HTTP proxy on 127.0.0.1 that
answers every request itself, from the data folder it is given; it forwards nothing.

    python3 webstub.py PORT DATA_DIR [REPOSITORY_XML]

PORT 0 picks a free port; the first line printed names the port. DATA_DIR holds accounts.csv
(network,user,password,site,site_id), sales.csv (network,site,report,date,merchant,clicks,commission),
rates.csv (date,from,to,rate) and home/ (the product home's files). A date is yyyy-mm-dd or a
day offset from today (0 today, -1 yesterday).
"""
import collections, csv, datetime, html, http.cookies, http.server, os, re, secrets, sys, urllib.parse
import xml.etree.ElementTree as ET

RATE_HOST, HOME_HOST = 'www.bankofcanada.ca', 'www.product-home.example'
RATE_CODES = {'EUROCAE01': 'EUR', 'IEXE0101': 'USD', 'IEXE1201': 'GBP'}
MONTHS = ['Jan', 'Feb', 'Mar', 'Apr', 'May', 'Jun', 'Jul', 'Aug', 'Sep', 'Oct', 'Nov', 'Dec']
DATE_KEYS = ('DAY1', 'MONTH1', 'YEAR1', 'DAY2', 'MONTH2', 'YEAR2')
AW_PAGE_SIZE = 2          # AW's report comes in pages linked by >Next< and startNum
COMMA_DECIMALS = {'TD', 'AF'}  # these networks write 1.234,56
SESSIONS = {}             # key -> {'net', 'user', 'hidden': {name: value}}


def day(text):
    text = text.strip()
    if re.fullmatch(r'[+-]?\d+', text):
        return datetime.date.today() + datetime.timedelta(days=int(text))
    return datetime.date.fromisoformat(text)


def read_csv(folder, name):
    with open(os.path.join(folder, name), newline='') as f:
        return [{k: (v or '').strip() for k, v in row.items()} for row in csv.DictReader(f)]


def load(repository, folder):
    global NETS, ROUTES, ACCOUNTS, SALES, RATES, HOME
    tables = {}
    for el in ET.parse(repository).getroot():
        if not el.tag.endswith('}schema'):
            tables.setdefault(el.tag, []).append({c.tag: (c.text or '') for c in el})
    NETS, ROUTES = {}, {}
    roles = {'LOGINPARAMPAGE': 'loginparam', 'LOGINPAGE': 'login', 'REPORTPARAMPAGE': 'reportparam',
             'REPORTPAGE': 'report1', 'REPORTPAGE2': 'report2'}
    for row in tables['NETWORK']:
        net = collections.defaultdict(str, row, inputs=[r for r in tables['INPUTPARAM'] if r['NET_ID'] == row['NET_ID']],
                   params={}, defs={})
        for r in tables['REPORTPARAM']:
            if r['NET_ID'] == row['NET_ID']:
                net['params'].setdefault(int(r['REPORTNO']), []).append(r)
        for r in tables['REPORTTABLEDEFINITION']:
            if r['NET_ID'] == row['NET_ID']:
                net['defs'][int(r['REPORTNO'])] = {k: int(v) for k, v in r.items() if k != 'NET_ID'}
        NETS[row['NET_ID']] = net
        for column, role in roles.items():
            if row.get(column):
                url = urllib.parse.urlsplit(row[column])
                ROUTES[(url.hostname, url.path)] = (net, role)
    ACCOUNTS, SALES = read_csv(folder, 'accounts.csv'), read_csv(folder, 'sales.csv')
    RATES = read_csv(folder, 'rates.csv')
    HOME = os.path.join(folder, 'home')


def field(net, placeholder):
    return next((r['PARAMETER'] for r in net['inputs'] if r['VALUE'] == placeholder), None)


def money(value, comma):
    text = '{:,.2f}'.format(value)
    return text.translate(str.maketrans(',.', '.,')) if comma else text


def count(value, comma):
    return '{:,}'.format(value).replace(',', '.' if comma else ',')


def page(title, body):
    return ('<html><head><title>%s</title></head><body>\n%s\n</body></html>\n'
            % (html.escape(title), body))


NAV = '<table class="nav"><tr><td><a href="/">Home</a></td><td><a href="/help">Help</a></td></tr></table>'


def report_table(net, no, rows, caption, period):
    """The report as REPORTTABLEDEFINITION describes it: table TNUM, HLC header and FLC footer
    rows, merchant, clicks and commission in the columns IXMER, IXCL and IXCM (1-based)."""
    d, comma = net['defs'][no], net['NET_ID'] in COMMA_DECIMALS
    kinds = {d['IXMER']: 'merchant', d['IXCL']: 'clicks', d['IXCM']: 'commission'}
    width = max(kinds) + 1
    titles = {'merchant': 'Merchant', 'clicks': 'Clicks', 'commission': 'Commission'}
    out = ['<table class="report">']
    out += ['<tr><td colspan="%d">%s</td></tr>' % (width, html.escape(caption))] * max(d['HLC'] - 1, 0)
    if d['HLC'] > 0:
        out.append('<tr>' + ''.join('<th>%s</th>' % titles.get(kinds.get(i), 'Date' if d['IXMER'] == 0 else 'Period') for i in range(1, width + 1)) + '</tr>')
    out.append('<!-- one row per %s -->' % ('day' if d['IXMER'] == 0 else 'merchant'))

    def row(key, clicks, commission, first):
        cells = {'merchant': first, 'clicks': count(clicks, comma), 'commission': money(commission, comma)}
        filler = html.escape(key if d['IXMER'] == 0 else period)
        return '<tr>' + ''.join('<td>%s</td>' % cells.get(kinds.get(i), filler) for i in range(1, width + 1)) + '</tr>'
    for key, (clicks, commission) in rows:
        out.append(row(key, clicks, commission, '<a href="/merchant?name=%s">%s</a>' % (urllib.parse.quote(str(key)), html.escape(str(key)))))
    if d['FLC'] > 0:
        out.append(row('Total', sum(r[1][0] for r in rows), sum(r[1][1] for r in rows), '<b>Total</b>'))
        out += ['<tr><td colspan="%d">Amounts as confirmed by merchants.</td></tr>' % width] * (d['FLC'] - 1)
    out.append('</table>')
    before = [NAV] * (d['TNUM'] - 1 if d['TNUM'] > 0 else 0)
    after = [NAV] * (-d['TNUM'] - 1 if d['TNUM'] < 0 else 0)
    return '\n'.join(before + out + after)


class Proxy(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def reply(self, status, text, cookie=None, ctype='text/html; charset=utf-8'):
        data = text if isinstance(text, bytes) else text.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(data)))
        if cookie:
            self.send_header('Set-Cookie', cookie)
        self.end_headers()
        self.wfile.write(data)

    def do_CONNECT(self):
        self.reply(502, 'This stand-in plays http sites only; it cannot answer %s.\n' % self.path, ctype='text/plain')

    def do_GET(self):
        self.serve()

    do_POST = do_GET

    def serve(self):
        url = urllib.parse.urlsplit(self.path)
        host = (url.hostname or self.headers.get('Host', '').split(':')[0]).lower()
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0)).decode('utf-8', 'replace')
        self.params = dict(urllib.parse.parse_qsl(url.query, keep_blank_values=True))
        self.params.update(urllib.parse.parse_qsl(body, keep_blank_values=True))
        path, _, self.sid = url.path.partition(';jsessionid=')
        if host == RATE_HOST and path == '/cgi-bin/famecgi_fdps':
            return self.rate()
        if host == HOME_HOST:
            return self.home(path)
        if (host, path) not in ROUTES:
            return self.reply(502, 'The stand-in plays no page %s on %s.\n' % (path, host), ctype='text/plain')
        net, role = ROUTES[(host, path)]
        getattr(self, role)(net)

    # --- sessions: CJ carries its session id in the URL (;jsessionid=), BA in the TOKEN cookie,
    # the others in the SESSION cookie
    def cookie_name(self, net):
        return None if net['SID'] else ('TOKEN' if net['NET_ID'] == 'BA' else 'SESSION')

    def session(self, net):
        key = self.sid
        if self.cookie_name(net):
            morsel = http.cookies.SimpleCookie(self.headers.get('Cookie', '')).get(self.cookie_name(net))
            key = morsel.value if morsel else ''
        s = SESSIONS.get(key)
        return (key, s) if s and s['net'] == net['NET_ID'] else (None, None)

    def new_session(self, net):
        key = secrets.token_hex(12)
        SESSIONS[key] = {'net': net['NET_ID'], 'user': None, 'hidden': {}}
        return key, SESSIONS[key]

    def set_cookie(self, net, key):
        return '%s=%s; Path=/' % (self.cookie_name(net), key) if self.cookie_name(net) else None

    def signed_in(self, net):
        key, s = self.session(net)
        if not s or not s['user']:
            self.reply(403, page('Sign in', '<p>Your session has ended. Please sign in again.</p>'))
            return None
        return s

    def hidden_ok(self, s):
        return all(self.params.get(k) == v for k, v in s['hidden'].items())

    def hidden_inputs(self, s, names):
        # a view state carries the characters the program must URL-encode; other tokens are plain
        s['hidden'] = {n: secrets.token_urlsafe(24).replace('-', '+').replace('_', '/') + '=' if n == '__VIEWSTATE'
                       else secrets.token_hex(8) for n in names}
        return ''.join('<input type="hidden" name="%s" value="%s">\n' % kv for kv in s['hidden'].items())

    # --- network pages
    def loginparam(self, net):
        key, s = self.new_session(net)
        hidden = [r['VALUE'][7:-1] for r in net['inputs'] if r['VALUE'].startswith('<PARAM:')]
        if net['PAGETECH'] == 'ASPX':
            hidden.append('__VIEWSTATE')
        action = urllib.parse.urlsplit(net['LOGINPAGE']).path + (';jsessionid=' + key if net['SID'] else '')
        form = ('<form name="signin" method="post" action="%s">\n%s'
                'User: <input type="text" name="%s"><br>\nPassword: <input type="password" name="%s"><br>\n'
                '<input type="submit" value="Sign in"></form>'
                % (action, self.hidden_inputs(s, hidden), field(net, '<USERNAME>'), field(net, '<PASSWORD>')))
        self.reply(200, page(net['NAME'] + ' - Sign in', form), self.set_cookie(net, key))

    def login(self, net):
        key, s = self.session(net)
        if not s and not net['LOGINPARAMPAGE']:
            key, s = self.new_session(net)
        user, password = self.params.get(field(net, '<USERNAME>')), self.params.get(field(net, '<PASSWORD>'))
        if not s or not self.hidden_ok(s) or not any(
                a['network'] == net['NET_ID'] and a['user'] == user and a['password'] == password for a in ACCOUNTS):
            return self.reply(200, page(net['NAME'] + ' - Sign in', '<p class="error">Sign-in failed: wrong user name or password, or the form has expired.</p>'))
        s['user'], s['hidden'] = user, {}
        body = '<p>Welcome, %s.</p>' % html.escape(user)
        if net['NET_ID'] == 'GG':  # the sign-in ends on links to the account host (https)
            body += ('\n<a href="https://www.google.com/accounts/ManageAccount">Account</a>'
                     '\n<a href="https://www.google.com/accounts/TokenAuth?auth=%s&amp;continue=%s#">Continue</a>'
                     % (key, urllib.parse.quote(net['REPORTPARAMPAGE'], safe='')))
        self.reply(200, page(net['NAME'] + ' - Home', body), self.set_cookie(net, key))

    def sites(self, s):
        return [(a['site'], a['site_id']) for a in ACCOUNTS
                if a['network'] == s['net'] and a['user'] == s['user'] and a['site']]

    def reportparam(self, net):
        s = self.signed_in(net)
        if not s:
            return
        sites, name = self.sites(s), net['SITE_PARAM']
        action = urllib.parse.urlsplit(net['REPORTPAGE']).path
        if net['NET_ID'] == 'GG':
            choice = ''.join('<label><input type="checkbox" name="%s" alt="%s" value="%s">%s</label>\n'
                             % (name, html.escape(n), i, html.escape(n)) for n, i in sites)
        elif name == 'affiliate_id':  # the site list comes from a script
            choice = ('<script type="text/javascript">function site(name, id) { this.name = name; this.id = id; }\n'
                      'var sites = new Array(%s);</script>\n<select name="affiliate_id"></select>'
                      % ', '.join('new site("%s", %s)' % (n.replace('"', ''), i) for n, i in sites))
        else:
            choice = '<select name="%s"><option value="">(choose)</option>%s</select>' % (
                name, ''.join('<option value="%s">%s</option>' % (i, html.escape(n)) for n, i in sites))
        hidden = self.hidden_inputs(s, ['__VIEWSTATE']) if net['PAGETECH'] == 'ASPX' else ''
        self.reply(200, page(net['NAME'] + ' - Reports', '<form method="post" action="%s">\n%s%s\n<input type="submit" value="Show"></form>'
                             % (action, hidden, choice)))

    def report1(self, net):
        self.report(net, 1)

    def report2(self, net):
        self.report(net, 2)

    def report(self, net, no):
        s = self.signed_in(net)
        if not s:
            return
        if net['PAGETECH'] == 'ASPX' and not (s['hidden'] and self.hidden_ok(s)):
            return self.reply(400, page('Error', '<p>The page has expired.</p>'))
        name = net['SITE_PARAM']
        if name and (net['NET_ID'] != 'GG' or self.params.get('reportType') == 'channel') \
                and self.params.get(name) not in [i for _, i in self.sites(s)]:
            return self.reply(400, page('Error', '<p>Choose one of your sites.</p>'))
        got = {}
        for r in net['params'].get(no, []):
            pattern = re.escape(r['VALUE'])
            for k in DATE_KEYS:
                pattern = pattern.replace(re.escape('<%s>' % k), '(?P<%s>\\d+)' % k)
            m = re.fullmatch(pattern, self.params.get(r['PARAMETER'], ''))
            got.update(m.groupdict() if m and m.groupdict() else {})
        try:
            d1 = datetime.date(int(got['YEAR1']), int(got['MONTH1']), int(got['DAY1']))
            d2 = datetime.date(int(got['YEAR2']), int(got['MONTH2']), int(got['DAY2']))
        except (KeyError, ValueError):
            return self.reply(400, page('Error', '<p>Give a valid date range.</p>'))
        by_day, totals = net['defs'][no]['IXMER'] == 0, {}
        site = {i: n for n, i in self.sites(s)}.get(self.params.get(name))  # None: no site chosen
        for r in SALES:
            if r['network'] == net['NET_ID'] and site in (None, r['site']) and int(r['report']) == no and d1 <= day(r['date']) <= d2:
                key = day(r['date']).isoformat() if by_day else r['merchant']
                clicks, commission = totals.get(key, (0, 0.0))
                totals[key] = (clicks + int(r['clicks']), commission + float(r['commission']))
        rows, pager = sorted(totals.items()), ''
        if net['NET_ID'] == 'AW':
            start = int(self.params.get('startNum') or 0)
            if start + AW_PAGE_SIZE < len(rows):
                pager = ('<div class="pager">Rows %d-%d of %d <a href="%s?startNum=%d&amp;pageSize=%d">Next</a></div>'
                         % (start + 1, start + AW_PAGE_SIZE, len(rows), urllib.parse.urlsplit(self.path).path,
                            start + AW_PAGE_SIZE, AW_PAGE_SIZE))
            rows = rows[start:start + AW_PAGE_SIZE]
        period = d1.isoformat() + (' to ' + d2.isoformat() if d2 != d1 else '')
        caption = 'Report %d, %s' % (no, period)
        self.reply(200, page(net['NAME'] + ' - ' + caption, report_table(net, no, rows, caption, period) + '\n' + pager))

    # --- Bank of Canada's converter: the rate sits in <b> in the third cell of the third row
    def rate(self):
        p = self.params
        try:
            month = MONTHS.index(p['ExchangeRatesByDates_daterange_start_Month']) + 1
            when = datetime.date(int(p['ExchangeRatesByDates_daterange_start_Year']), month,
                                 int(p['ExchangeRatesByDates_daterange_start_Day']))
            src, dst = RATE_CODES[p['fromCurrency']], RATE_CODES[p['ExchangeRates']]
        except (KeyError, ValueError):
            return self.reply(400, page('Error', '<p>Unknown currency or date.</p>'))
        rates = {(day(r['date']), r['from'], r['to']): float(r['rate']) for r in RATES}
        rate = 1.0 if src == dst else rates.get((when, src, dst))
        if rate is None and rates.get((when, dst, src)):
            rate = 1 / rates[(when, dst, src)]
        if rate is None:
            return self.reply(404, page('Error', '<p>No rate for %s.</p>' % when.isoformat()))
        self.reply(200, page('Currency converter', (
            '<table border="1">\n<tr><th colspan="3">Currency converter</th></tr>\n'
            '<tr><th>Date</th><th>Amount</th><th>Converted</th></tr>\n'
            '<tr><td>%s</td><td>1 %s</td><td><b>%.4f</b> %s</td></tr>\n</table>') % (when.isoformat(), src, rate, dst)))

    # --- the product home: files under DATA_DIR/home
    def home(self, path):
        file = os.path.normpath(os.path.join(HOME, path.lstrip('/')))
        if not file.startswith(os.path.abspath(HOME) + os.sep) or not os.path.isfile(file):
            return self.reply(404, 'Not found\n', ctype='text/plain')
        with open(file, 'rb') as f:
            data = f.read()
        self.reply(200, data, ctype={'.txt': 'text/plain', '.xml': 'text/xml'}.get(os.path.splitext(file)[1], 'application/octet-stream'))


def main():
    if len(sys.argv) < 3:
        sys.exit(__doc__)
    here = os.path.dirname(os.path.abspath(__file__))
    repository = sys.argv[3] if len(sys.argv) > 3 else os.path.join(here, '..', '..', 'src', 'ZalriRix', 'Resource', 'Data', 'Repository.xml')
    load(repository, os.path.abspath(sys.argv[2]))
    server = http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Proxy)
    server.daemon_threads = True
    print('webstub listening on 127.0.0.1:%d' % server.server_port, flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
