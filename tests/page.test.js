const test = require('node:test');
const assert = require('node:assert');
const { open, value } = require('./page');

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
