const test = require('node:test');
const assert = require('node:assert');
const fs = require('node:fs');
const path = require('node:path');
const vm = require('node:vm');

const script = fs.readFileSync(path.join(__dirname, '../src/OdinWebCommon/JS/NoticeDisplay.js'), 'utf8');

/** The page's script over the least document it reads: the hidden fields and the checkbox, with the answer to confirm. */
function load(fields, confirmAnswer) {
    const said = [];
    const page = {
        document: { getElementById: (id) => fields[id] },
        alert: (text) => said.push(['alert', text]),
        confirm: (text) => { said.push(['confirm', text]); return confirmAnswer; },
    };
    vm.runInNewContext(script, page);
    return { page, said };
}

test('Accept goes on only when the notice hides its checkbox or the box is ticked', () => {
    const cases = [
        [{ hidShowChkbox: { value: '1' }, chkNotice: { checked: false } }, false, 1],
        [{ hidShowChkbox: { value: '1' }, chkNotice: { checked: true } }, true, 0],
        [{ hidShowChkbox: { value: '0' }, chkNotice: { checked: false } }, true, 0],
    ];
    for (const [fields, goesOn, alerts] of cases) {
        const { page, said } = load(fields);
        assert.strictEqual(page.OnAcceptClickLBS(), goesOn);
        assert.strictEqual(said.filter(([kind]) => kind === 'alert').length, alerts);
    }
});

test('Reject of a notice that logs off asks with its message and goes on only when confirmed', () => {
    const message = 'Rejecting logs you off.';
    for (const answer of [true, false]) {
        const { page, said } = load({ hidAcceptOrReject: { value: '1' }, hidLogOffMessage: { value: message } }, answer);
        assert.strictEqual(page.OnRejectClickLBS(), answer);
        assert.deepStrictEqual(said, [['confirm', message]]);
    }
    const { page, said } = load({ hidAcceptOrReject: { value: '0' }, hidLogOffMessage: { value: '' } }, false);
    assert.strictEqual(page.OnRejectClickLBS(), true);
    assert.deepStrictEqual(said, []);
});
