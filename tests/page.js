// Opens the page on the site that ./start.sh serves and posts its buttons back, as a browser does.
const { execFileSync } = require('node:child_process');
const BASE = `http://127.0.0.1:${process.env.PORT || 8080}`;
const PHONE = 'Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) AppleWebKit/605.1.15 Mobile/15E148';
const DESKTOP = 'Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 Chrome/120.0 Safari/537.36';

async function request(url, agent, body) {
    const res = await fetch(url, {
        method: body ? 'POST' : 'GET', body, redirect: 'manual',
        headers: { 'User-Agent': agent, ...(body && { 'Content-Type': 'application/x-www-form-urlencoded' }) },
    });
    return { url, agent, status: res.status, location: res.headers.get('location'), html: await res.text() };
}

const decode = (s) => s.replace(/&lt;/g, '<').replace(/&gt;/g, '>').replace(/&quot;/g, '"').replace(/&#39;/g, "'").replace(/&amp;/g, '&');
const inputs = (page) => page.html.match(/<input(\s+[\w-]+="[^"]*")*\s*\/?>/g);
const attr = (tag, name) => { const m = tag.match(new RegExp(`\\s${name}="([^"]*)"`)); return m && decode(m[1]); };

/** Opens the page with that query string, as a phone unless another user agent is given. */
function open(query, agent = PHONE) {
    return request(`${BASE}/LBS/NoticeDisplayM.aspx?${query}`, agent);
}

/** Posts the page back by that button, with its hidden fields and any others given. */
function click(page, button, fields = {}) {
    const form = new URLSearchParams();
    for (const tag of inputs(page)) {
        if (attr(tag, 'type') === 'hidden') form.set(attr(tag, 'name'), attr(tag, 'value') || '');
    }
    form.set(button, value(page, button));
    for (const [name, v] of Object.entries(fields)) form.set(name, v);
    return request(page.url, page.agent, form.toString());
}

const input = (page, id) => inputs(page).find((tag) => attr(tag, 'id') === id);

/** The value (or text) of the element with that id. */
function value(page, id) {
    const tag = input(page, id);
    if (tag) return attr(tag, 'value');
    const element = page.html.match(new RegExp(`<(textarea|span|label)[^>]*id="${id}"[^>]*>([\\s\\S]*?)</\\1>`));
    return element && decode(element[2]).trim();
}

/** Whether the button with that id is disabled. */
const disabled = (page, id) => attr(input(page, id), 'disabled') === 'disabled';

/** The statuses stored for that user, as "notice status clientIP product" in the notices' order. */
function statuses(user) {
    const rows = execFileSync('mysql', ['-N', '-B', 'webadmin', '-e',
        'SELECT UserID, NoticeID, Status, ClientIP, FromProduct FROM tbl_AddendumNoticeStatus ORDER BY NoticeID'], { encoding: 'utf8' });
    return rows.split('\n').map((row) => row.split('\t')).filter(([id]) => id === user).map((row) => row.slice(1).join(' '));
}

module.exports = { open, click, value, disabled, statuses, DESKTOP };
