const test = require('node:test');
const assert = require('node:assert');
const fs = require('node:fs');
const path = require('node:path');
const { open, click, value, disabled, statuses, DESKTOP } = require('./page');

const title = (page) => value(page, 'lblNoticeTitle').replace('<b>Notice Title:</b> ', '');

test('a phone is shown the first pending notice with the counter and the buttons from the settings', async () => {
    const page = await open('UserId=SHOW1&GroupId=GRP1');
    assert.strictEqual(value(page, 'lblNoticeTitle'), '<b>Notice Title:</b> Risk Disclosure');
    assert.match(value(page, 'txtNoticeDisplay'), /^Trading in derivatives carries a high level of risk/);
    assert.strictEqual(value(page, 'lblTotalNotice'), '1/3');
    assert.strictEqual(value(page, 'btnAccept'), 'Accept');
    assert.strictEqual(value(page, 'btnReject'), 'Reject');
    assert.strictEqual(value(page, 'lblNoticeTC'), 'I have read and understood the risk disclosure');
    assert.match(page.html, /<link href="\/CSS\/Common.css"/);
    assert.doesNotMatch(page.html, /id="lnkClose"/);
});

test('>> and << browse the notices and are disabled at the ends', async () => {
    let page = await open('UserId=BROWSE1&GroupId=GRP1');
    assert.deepStrictEqual([disabled(page, 'btnPrevious'), disabled(page, 'btnNext')], [true, false]);
    page = await click(page, 'btnNext');
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Margin Policy', '2/3']);
    page = await click(page, 'btnNext');
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Trading Holidays', '3/3']);
    assert.deepStrictEqual([disabled(page, 'btnPrevious'), disabled(page, 'btnNext')], [false, true]);
    page = await click(await click(page, 'btnPrevious'), 'btnPrevious');
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Risk Disclosure', '1/3']);
});

test('Accept stores the acceptance and shows the next notice; after the last a phone goes on to NetNetM.aspx', async () => {
    let page = await open('UserId=ACCEPT1&GroupId=GRP1');
    page = await click(page, 'btnAccept', { chkNotice: 'on' });
    assert.deepStrictEqual(statuses('ACCEPT1'), ['1 1 127.0.0.1 1']);
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Margin Policy', '1/2']);
    page = await click(await click(page, 'btnAccept'), 'btnAccept');
    assert.strictEqual(page.status, 302);
    assert.strictEqual(page.location, '/LBS/NetNetM.aspx');
    assert.strictEqual(statuses('ACCEPT1').length, 3);
});

test('Reject stores a notice that does not log off as rejected and leaves it out; a phone rejecting one that logs off goes to logout.aspx', async () => {
    let page = await click(await open('UserId=REJECT1&GroupId=GRP1', DESKTOP), 'btnReject');
    assert.deepStrictEqual(statuses('REJECT1'), ['1 0 127.0.0.1 0']);
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Trading Holidays', '1/1']);
    page = await open('UserId=REJECT1&GroupId=GRP1', DESKTOP);
    assert.strictEqual(title(page), 'Risk Disclosure', 'a rejected notice is shown again on the next visit');

    page = await click(await open('UserId=REJECT2&GroupId=GRP1&Data=x', DESKTOP), 'btnNext');
    page = await click(page, 'btnReject');
    assert.deepStrictEqual(statuses('REJECT2'), [], 'a desktop rejecting a notice that logs off stores nothing');
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Trading Holidays', '2/2']);

    page = await click(await open('UserId=REJECT3&GroupId=GRP1'), 'btnNext');
    page = await click(page, 'btnReject');
    assert.deepStrictEqual(statuses('REJECT3'), ['2 0 127.0.0.1 1']);
    assert.strictEqual(page.location, '/logout.aspx');
});

test('a desktop browser is shown only the notices that do not log off unless Data is given, and closes when none is left', async () => {
    let page = await open('UserId=DESK1&GroupId=GRP1', DESKTOP);
    assert.strictEqual(value(page, 'lblTotalNotice'), '1/2');
    assert.doesNotMatch(page.html, /Common\.css/);
    page = await click(await click(page, 'btnAccept'), 'btnAccept');
    assert.deepStrictEqual(statuses('DESK1'), ['1 1 127.0.0.1 0', '3 1 127.0.0.1 0']);
    assert.match(page.html, /window\.close\(\)/);
    page = await open('UserId=DESK1&GroupId=GRP1&Data=x', DESKTOP);
    assert.deepStrictEqual([title(page), value(page, 'lblTotalNotice')], ['Margin Policy', '1/1']);

    // With both display flags ON, a user named only in the query string, with no Data, is sent on to NetNet.aspx.
    const config = path.join(__dirname, '../src/OdinWebCommon/web.config');
    const settings = fs.readFileSync(config, 'utf8');
    // Written whole and renamed into place; the site restarts on the change and loses a request sent in its first moment.
    const write = async (text) => {
        fs.writeFileSync(`${config}.new`, text);
        fs.renameSync(`${config}.new`, config);
        await new Promise((resolve) => setTimeout(resolve, 2000));
    };
    await write(settings.replace('"ADDENDUM_NOTICE_POPDISPLAY_FLAG" value="OFF"', '"ADDENDUM_NOTICE_POPDISPLAY_FLAG" value="ON"'));
    try {
        const sentOn = /window\.location\.replace\('\.\.\/Trading\/NetNet\.aspx\?'/;
        assert.match((await open('UserId=DESK2&GroupId=NONE', DESKTOP)).html, sentOn, 'no notice at all');
        page = await click(await click(await open('UserId=DESK3&GroupId=GRP1', DESKTOP), 'btnReject'), 'btnReject');
        assert.match(page.html, sentOn, 'each notice rejected');
    } finally {
        await write(settings);
    }
});

test('a failure is written to the error log and the page still answers', async () => {
    const log = path.join(__dirname, '../src/OdinWebCommon/App_Data/ErrorLog.txt');
    const before = fs.existsSync(log) ? fs.statSync(log).size : 0;
    const page = await open(`UserId=${'X'.repeat(60)}&GroupId=GRP1`);
    assert.strictEqual(page.status, 200);
    assert.match(page.html, /Addendum and Notices/);
    assert.match(fs.readFileSync(log, 'utf8').slice(before), /\| NoticeDisplay\.aspx \| BindNoticeWindow \| .*Data too long/);
});
