// The notice page's checks before its Accept and Reject buttons post back.

/** Accept: a notice that shows its checkbox is accepted only once the box is ticked. */
function OnAcceptClickLBS() {
    if (document.getElementById('hidShowChkbox').value != '0' && !document.getElementById('chkNotice').checked) {
        alert('Please tick the box to accept this notice.');
        return false;
    }
    return true;
}

/** Reject: a notice whose rejection logs the user off is rejected only once the user confirms its log-off message. */
function OnRejectClickLBS() {
    if (document.getElementById('hidAcceptOrReject').value == '1') {
        return confirm(document.getElementById('hidLogOffMessage').value);
    }
    return true;
}
