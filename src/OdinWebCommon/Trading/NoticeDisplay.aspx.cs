/*
 * Shows the user pending notices one at a time and records whether they accept or reject each one.
 * BindNoticeWindow gets the notices from the business layer as seven parallel pipe-delimited
 * columns, drops any notice already rejected on this page, keeps the remaining lists in ViewState,
 * and shows one position through BindNoticeTextBox. BindNoticeTextBox fills the controls and
 * hidden fields, then InitializeVariables works out the previous and next positions and caches
 * their notice fields in ViewState, so the Previous and Next handlers can show them on the next
 * postback without querying again. Accept saves through SaveNoticeStatusDetails, Reject may save
 * through the business object, and both then call BindNoticeWindow again. When no notice is left,
 * the page moves the browser on, marks itself to close, or redirects mobile users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using FT;
using FT.GenericBL;
using FT.TradingBL;
using System.Configuration;
using FT.Constant;

public partial class NoticeDisplay : FT.BasePage
{
    /// <summary>
    /// Page_Load and each button handler create these two objects afresh, so neither carries data
    /// from one request to the next.
    /// </summary>
    private GenericResponse objResp;
    private AddedumNotice objAddendum;
    /// <summary>
    /// The seven arrays below are parallel, with entry i of each describing the same notice; they
    /// are rebuilt each request by splitting the strings kept in ViewState, and being protected
    /// lets the derived .aspx markup class read them.
    /// </summary>
    protected string[] strNoticeArray;
    protected string[] strNoticeIDArray;
    protected string[] strNoticeTitleArray;
    protected string[] strActionOnRejectedListArray;
    protected string[] strShowChkBoxListArray;
    protected string[] strChkBoxLabelListArray;
    protected string[] strLogOffMessageListArray;
    /// <summary>
    /// Number of notices left after rejected ones are filtered out; it is set only when at least
    /// one notice remains.
    /// </summary>
    protected int intArrLength;
    protected int intArray;
    /// <summary>
    /// Set to true when no notice remains on a desktop request and the two popup display flags are
    /// not both "ON"; it is protected so the markup class can read it.
    /// </summary>
    protected bool bClose;
    private User objUser;
    /// <summary>
    /// Set at the start of every Page_Load, which in the Web Forms lifecycle runs before the button
    /// click handlers, so the handlers see the value for this request.
    /// </summary>
    protected bool IsMobileRequest;

    /// <summary>
    /// These are filled on each request from the session user or, when there is none, from the
    /// UserId and GroupId query string values; they stay empty if neither source gives a value.
    /// </summary>
    string strUserID = string.Empty;
    string strGroupId = string.Empty;
    string strQueryParams = string.Empty;
    /// <summary>
    /// Used only by btnReject_Click when ViewState has no rejected list yet; that list is then kept
    /// in ViewState as the record of rejected notice IDs across postbacks.
    /// </summary>
    List<int> lstRejectedNotices = new List<int>();
    protected string strCSS = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        objResp = new GenericResponse();
        objAddendum = new AddedumNotice();

        try
        {
            IsMobileRequest = Utility.IsMobileDevice();
            // Clearing the checkbox on every request, postbacks included, means each notice is
            // shown unchecked.
            chkNotice.Checked = false; // reset checkbox

            if (IsMobileRequest){
                strCSS = Utility.IncludeCSS("Common");
            }

            // Captions and the first notice are bound only on the first request; postbacks rely on
            // ViewState and on the button handlers.
            if (!Page.IsPostBack)
            {
                PopupHeader1.HideClose();
                //Accept / reject notice buttons Text
                string[] arrNoticeButtonTexts = ConfigManager.ADDENDUM_NOTICE_BUTTONS_TEXT.Split('|');
                btnAccept.Text = arrNoticeButtonTexts.Length > 0 ? arrNoticeButtonTexts[0] : "Accept";
                btnReject.Text = arrNoticeButtonTexts.Length > 1 ? arrNoticeButtonTexts[1] : "Reject";

                // ArrayNo holds the 1-based position of the notice on screen; it starts at 0 and
                // BindNoticeTextBox replaces it with 1 when a notice is shown.
                ViewState["ArrayNo"] = "0";
                BindNoticeWindow(1);
            }
        }
        catch (Exception theEx)
        {
            // Errors are only logged, so the page still renders with whatever controls were set
            // before the failure.
            ErrorLog.WriteLog("NoticeDisplay.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, theEx);
        }
    }

    /// <summary>
    /// Gets the pending notices and shows the one at 1-based position intCurrentNoticeNo, limited
    /// to the number left; it runs on the first load and again after each accept or reject.
    /// </summary>
    private void BindNoticeWindow(int intCurrentNoticeNo)
    {
        try
        {
            objUser = SessionManager.GetLoggedinUser;
            // The session user takes priority; the query string supplies the user and group only
            // when no one is logged in.
            if (objUser == null)
            {
                if (Request.QueryString["UserId"] != null)
                    strUserID = Request.QueryString["UserId"].Trim();

                if (Request.QueryString["GroupId"] != null)
                    strGroupId = Request.QueryString["GroupId"].Trim();
            }
            else
            {
                strUserID = objUser.UserId;
                strGroupId = objUser.GroupId;
            }
            // The Data value is kept in ViewState because the script that sends the browser to
            // NetNet.aspx reads it from there when no notices remain.
            if (Request.QueryString["Data"] != null)
            {
                strQueryParams = Request.QueryString["Data"];
                ViewState["Data"] = strQueryParams;
                // The reject action type is set before the status query: not_defined when Data is
                // passed or the request is mobile, NONE in all other cases.
                objAddendum.ActionOnRejectType = FT.Constant.Constants.AddendumNotice_ActionOnRejectType.not_defined;
            }
            else if (IsMobileRequest == true)
            {
                objAddendum.ActionOnRejectType = FT.Constant.Constants.AddendumNotice_ActionOnRejectType.not_defined;
            }
            else
            {
                objAddendum.ActionOnRejectType = FT.Constant.Constants.AddendumNotice_ActionOnRejectType.NONE;
            }

            objAddendum.GroupID = strGroupId;
            objAddendum.UserId = strUserID;
            objResp = objAddendum.GetAccepetdNoticeStatus();
            // If the query fails, nothing is bound and no redirect happens, so the page keeps its
            // default controls.
            if (objResp.ResponseStatus)
            {
                DataTable dtblNotice = objResp.ResponseDataset.Tables[0];
                DataRow drwNotice = dtblNotice.Rows.Count > 0 ? dtblNotice.Rows[0] : null;
                // Only the first row of the first table is read; both the notice text and ID
                // columns must be non-empty, or the no-notices branch below runs.
                if (dtblNotice.Rows.Count > 0 && drwNotice["Notice List"].ToString() != "" && drwNotice["Notice ID List"].ToString() != "")
                {
                    // An empty column still splits into one empty entry, so every list has at
                    // least one item.
                    List<string> tmpStrNoticeList = drwNotice["Notice List"].ToString().Split('|').ToList<string>();
                    List<string> tmpStrNoticeIDList = drwNotice["Notice ID List"].ToString().Split('|').ToList<string>();
                    List<string> tmpStrNoticeTitleList = drwNotice["Notice Title List"].ToString().Split('|').ToList<string>();
                    List<string> tmpStrActionOnRejectedList = drwNotice["ActionOnRejectList"].ToString().Split('|').ToList<string>();
                    List<string> tmpStrShowChkBoxList = drwNotice["ShowCheckBoxList"].ToString().Split('|').ToList<string>();
                    List<string> tmpStrChkBoxLabelList = drwNotice["CheckBoxLabelList"].ToString().Split('|').ToList<string>();
                    List<string> tmpStrLogOffMessageList = drwNotice["LogOffMessageList"].ToString().Split('|').ToList<string>();

                    if (ViewState["RejectedNotices"] != null)
                    {
                        List<int> lstRejectedListID = (List<int>)ViewState["RejectedNotices"];
                        if (lstRejectedListID.Count > 0)
                        {
                            for (int i = 0; i < lstRejectedListID.Count; i++)
                            {
                                // Each rejected ID removes its first match from all seven lists at
                                // the same index, which keeps them aligned: IDs 5|7|9 with 7
                                // rejected become 5|9, and each other list loses its second entry.
                                // Every column needs at least as many entries as the ID list for
                                // RemoveAt to succeed.
                                if (tmpStrNoticeIDList.Contains(lstRejectedListID[i].ToString()))
                                {
                                    int _index = tmpStrNoticeIDList.FindIndex(x => x == lstRejectedListID[i].ToString());
                                    tmpStrNoticeList.RemoveAt(_index);
                                    tmpStrNoticeIDList.RemoveAt(_index);
                                    tmpStrNoticeTitleList.RemoveAt(_index);
                                    tmpStrActionOnRejectedList.RemoveAt(_index);
                                    tmpStrShowChkBoxList.RemoveAt(_index);
                                    tmpStrChkBoxLabelList.RemoveAt(_index);
                                    tmpStrLogOffMessageList.RemoveAt(_index);
                                }
                            }
                        }
                    }

                    if (tmpStrNoticeIDList.Count > 0)
                    {
                        // Joining and splitting again gives the filtered entries as arrays, and
                        // the joined strings are what ViewState keeps for later requests.
                        string strNoticeList = string.Join("|", tmpStrNoticeList.ToArray());
                        string strNoticeIDList = string.Join("|", tmpStrNoticeIDList.ToArray());
                        string strNoticeTitleList = string.Join("|", tmpStrNoticeTitleList.ToArray());
                        string strActionOnRejectedList = string.Join("|", tmpStrActionOnRejectedList.ToArray());
                        string strShowChkBoxList = string.Join("|", tmpStrShowChkBoxList.ToArray());
                        string strChkBoxLabelList = string.Join("|", tmpStrChkBoxLabelList.ToArray());
                        string strLogOffMessageList = string.Join("|", tmpStrLogOffMessageList.ToArray());

                        // The count comes from the notice text column, and every array is indexed
                        // by positions within this count.
                        intArrLength = strNoticeList.Split('|').Length;

                        //convert string to arrays
                        strNoticeArray = strNoticeList.Split('|');
                        strNoticeIDArray = strNoticeIDList.Split('|');
                        strNoticeTitleArray = strNoticeTitleList.Split('|');
                        strActionOnRejectedListArray = strActionOnRejectedList.Split('|');
                        strShowChkBoxListArray = strShowChkBoxList.Split('|');
                        strChkBoxLabelListArray = strChkBoxLabelList.Split('|');
                        strLogOffMessageListArray = strLogOffMessageList.Split('|');

                        // These are defaults only; InitializeVariables, called from
                        // BindNoticeTextBox, overwrites both hidden fields.
                        hidPrevNo.Value = "0";
                        if (intArrLength > 1)
                        {
                            hidNextNo.Value = "1";
                        }

                        // store viewsate values
                        ViewState["NoticeList"] = strNoticeList;
                        ViewState["NoticeIDList"] = strNoticeIDList;
                        ViewState["NoticeTitleList"] = strNoticeTitleList;
                        ViewState["ActionOnRejectedList"] = strActionOnRejectedList;
                        ViewState["ShowChkBoxList"] = strShowChkBoxList;
                        ViewState["ChkBoxLabelList"] = strChkBoxLabelList;
                        ViewState["LogOffMessageList"] = strLogOffMessageList;
                        // The IDs of the first and second remaining notices are kept no matter
                        // which position is shown.
                        ViewState["NoticeId"] = strNoticeIDArray[0];

                        if (strNoticeIDArray.Length > 1)
                        {
                            ViewState["NextNoticeID"] = strNoticeIDArray[1];
                        }

                        ViewState["TotalNotices"] = Convert.ToString(intArrLength);
                        // Limits the position to the number left: rejecting notice 3 of 3 calls
                        // back with 3, two remain, so notice 2 of 2 is shown. A position of 0,
                        // from an ArrayNo that was never set, becomes 1.
                        if (intCurrentNoticeNo > intArrLength)
                        {
                            intCurrentNoticeNo = intArrLength;
                        }
                        if (intCurrentNoticeNo == 0)
                        {
                            intCurrentNoticeNo = 1;
                        }
                        int intCurrIndex = intCurrentNoticeNo - 1;

                        // This always holds here, because the enclosing check requires at least
                        // one ID.
                        if (strNoticeIDArray.Length >= 1)
                        {
                            BindNoticeTextBox(strNoticeTitleArray[intCurrIndex], strNoticeArray[intCurrIndex], intCurrentNoticeNo, intArrLength, strActionOnRejectedListArray[intCurrIndex], strShowChkBoxListArray[intCurrIndex], strChkBoxLabelListArray[intCurrIndex], strLogOffMessageListArray[intCurrIndex], strNoticeIDArray[intCurrIndex]);
                        }

                        //set focus to accept button
                        if (!IsMobileRequest)
                        {
                            // Desktop users get focus on Accept; mobile users get focus on the
                            // notice text.
                            btnAccept.Focus();
                        }
                        else { 
                            txtNoticeDisplay.Focus();
                        }
                    }
                    else
                    {
                        // Every notice has been filtered out as rejected.
                        if (!IsMobileRequest)
                        {
                            // With both display flags "ON", a script replaces the window location
                            // with NetNet.aspx and passes the Data value on; each inserted value
                            // goes through JavaScriptStringEncode first.
                            if (ConfigManager.ADDENDUM_NOTICE_DISPLAY_FLAG == "ON" && (Convert.ToString(ConfigurationManager.AppSettings["ADDENDUM_NOTICE_POPDISPLAY_FLAG"]) == "ON"))
                            {
                                Response.Write("<script>window.location.replace('../Trading/NetNet.aspx?" + HttpUtility.JavaScriptStringEncode(Convert.ToString(ViewState["Data"])) + "','hMain" + HttpUtility.JavaScriptStringEncode(Convert.ToString(SessionManager.GetLoggedinUser?.UserCode)) + "');</script>");
                            } else
                            {
                                bClose = true;
                            }
                        } else {
                            // Redirect with endResponse true stops processing of this request.
                            Response.Redirect("../LBS/NetNetM.aspx", true);
                        }
                    }
                }
                else
                {
                    // The query gave no row or no notices, and this is handled the same way as
                    // when all notices have been rejected.
                    if (!IsMobileRequest)
                    {
                        if (ConfigManager.ADDENDUM_NOTICE_DISPLAY_FLAG == "ON" && (Convert.ToString(ConfigurationManager.AppSettings["ADDENDUM_NOTICE_POPDISPLAY_FLAG"]) == "ON"))
                        {
                            Response.Write("<script>window.location.replace('../Trading/NetNet.aspx?" + HttpUtility.JavaScriptStringEncode(Convert.ToString(ViewState["Data"])) + "','hMain" + HttpUtility.JavaScriptStringEncode(Convert.ToString(SessionManager.GetLoggedinUser?.UserCode)) + "');</script>");
                        }
                        else
                        {
                            bClose = true;
                        }
                    }
                    else {
                        Response.Redirect("../LBS/NetNetM.aspx", true);
                    }
                }
            }
        }
        catch (Exception theEx)
        {
            ErrorLog.WriteLog("NoticeDisplay.aspx", "BindNoticeWindow", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, theEx);
        }
    }

    /// <summary>
    /// Works out the 1-based previous and next positions, limited to the range 1 to intTotalNotice:
    /// current 1 of 3 gives previous 1 and next 2, 3 of 3 gives 2 and 3, and 1 of 1 gives 1 and 1.
    /// </summary>
    private void InitializeVariables(int intCurrentNo, int intTotalNotice)
    {
        int intNextNoticeNo = intCurrentNo + 1;
        int intPreviousNoticeNo = intCurrentNo - 1;
        if (intPreviousNoticeNo == 0)
        {
            intPreviousNoticeNo = 1;
        }
        if (intNextNoticeNo > intTotalNotice)
        {
            intNextNoticeNo = intTotalNotice;
        }

        hidPrevNo.Value = Convert.ToString(intPreviousNoticeNo);

        if (intTotalNotice > 1)
        {
            hidNextNo.Value = Convert.ToString(intNextNoticeNo);
        }

        // With a single notice the block above is skipped, so this sets hidNextNo to 1.
        if (intNextNoticeNo == intTotalNotice)
        {
            hidNextNo.Value = Convert.ToString(intTotalNotice);
        }

        string strarrNoticeList, strarrNoticeIDList, strarrNoticeTitleList, strarrActionOnRejectedList, strarrShowChkBoxList, strarrChkBoxLabelList, strarrLogOffMessageList;
        // On the first bind these ViewState entries were written earlier in this same request; on
        // a Previous or Next postback they come back from the previous response.
        strarrNoticeList = Convert.ToString(ViewState["NoticeList"]);
        strarrNoticeIDList = Convert.ToString(ViewState["NoticeIDList"]);
        strarrNoticeTitleList = Convert.ToString(ViewState["NoticeTitleList"]);
        strarrActionOnRejectedList = Convert.ToString(ViewState["ActionOnRejectedList"]);
        strarrShowChkBoxList = Convert.ToString(ViewState["ShowChkBoxList"]);
        strarrChkBoxLabelList = Convert.ToString(ViewState["ChkBoxLabelList"]);
        strarrLogOffMessageList = Convert.ToString(ViewState["LogOffMessageList"]);

        //convert string to arrays
        strNoticeArray = strarrNoticeList.Split('|');
        strNoticeIDArray = strarrNoticeIDList.Split('|');
        strNoticeTitleArray = strarrNoticeTitleList.Split('|');
        strActionOnRejectedListArray = strarrActionOnRejectedList.Split('|');
        strShowChkBoxListArray = strarrShowChkBoxList.Split('|');
        strChkBoxLabelListArray = strarrChkBoxLabelList.Split('|');
        strLogOffMessageListArray = strarrLogOffMessageList.Split('|');

        //For Next Array
        int inNxtIndx = intNextNoticeNo - 1;
        ViewState["intNextArrayNo"] = Convert.ToString(intNextNoticeNo);
        ViewState["NextNotice"] = strNoticeArray[inNxtIndx];
        ViewState["NextTitle"] = strNoticeTitleArray[inNxtIndx];
        ViewState["NextIDofNotice"] = strNoticeIDArray[inNxtIndx];
        ViewState["NextActionOnReject"] = strActionOnRejectedListArray[inNxtIndx];
        ViewState["NextShowChkBox"] = strShowChkBoxListArray[inNxtIndx];
        ViewState["NextChkBoxLabel"] = strChkBoxLabelListArray[inNxtIndx];
        ViewState["NextLogOffMessage"] = strLogOffMessageListArray[inNxtIndx];

        //For Previous Array
        inNxtIndx = intPreviousNoticeNo - 1;
        // The previous notice's fields are cached in the same way for btnPrevious_Click.
        ViewState["intPreviousArrayNo"] = Convert.ToString(intPreviousNoticeNo);
        ViewState["PrevNotice"] = strNoticeArray[inNxtIndx];
        ViewState["PrevTitle"] = strNoticeTitleArray[inNxtIndx];
        ViewState["PrevNoticeID"] = strNoticeIDArray[inNxtIndx];
        ViewState["PrevActionOnReject"] = strActionOnRejectedListArray[inNxtIndx];
        ViewState["PrevShowChkBox"] = strShowChkBoxListArray[inNxtIndx];
        ViewState["PrevChkBoxLabel"] = strChkBoxLabelListArray[inNxtIndx];
        ViewState["PrevLogOffMessage"] = strLogOffMessageListArray[inNxtIndx];

        // Previous is disabled on the first notice and Next on the last; both are disabled when
        // only one notice exists.
        if (intTotalNotice == 1)
        {
            btnPrevious.Enabled = false;
            btnNext.Enabled = false;
        }
        else if (intCurrentNo == 1)
        {
            btnPrevious.Enabled = false;
            btnNext.Enabled = true;
        }
        else if (intCurrentNo > 1 && intCurrentNo < intTotalNotice)
        {
            btnPrevious.Enabled = true;
            btnNext.Enabled = true;
        }
        else if (intCurrentNo == intTotalNotice)
        {
            btnPrevious.Enabled = true;
            btnNext.Enabled = false;
        }
    }

    /// <summary>
    /// Writes one notice into the controls and hidden fields, then refreshes the previous and next
    /// cache; the Next, Previous and BindNoticeWindow paths all use it.
    /// </summary>
    private void BindNoticeTextBox(string strNoticeTitle, string strNoticeText, int intCurrentNo, int intTotalNotice, string strActionOnRejected = "", string strShowChkBox = "", string strChkBoxLabel = "", string strLogOffMessage = "", string strNoticeID = "")
    {
        lblNoticeTitle.Text = "<b>Notice Title:</b> " + strNoticeTitle;
        txtNoticeDisplay.Text = strNoticeText;
        lblTotalNotice.Text = intCurrentNo + "/" + intTotalNotice;
        lblTotalNotice.Visible = true;

        // "0" hides the checkbox and its label; any other value, including the default empty
        // string, shows them and sets the label text.
        if (strShowChkBox == "0")
        {
            chkNotice.Style.Add("display", "none");
            lblNoticeTC.Style.Add("display", "none");
        }
        else {
            chkNotice.Style.Add("display", "");
            lblNoticeTC.Style.Add("display", "");
            lblNoticeTC.InnerText = strChkBoxLabel;
        }
        // ArrayNo is stored as an int here and as a string in the click handlers; Convert.ToInt32
        // reads both forms.
        ViewState["ArrayNo"] = intCurrentNo;
        hidNoticeID.Value = strNoticeID;
        // Per-notice settings go into hidden fields, and btnReject_Click reads hidAcceptOrReject
        // and hidClientIP back on postback.
        hidAcceptOrReject.Value = strActionOnRejected;
        hidLogOffMessage.Value = strLogOffMessage;
        hidClientIP.Value = Utility.GetClientIpAddress(Page);
        hidShowChkbox.Value = strShowChkBox;

        // This must run last because it overwrites hidPrevNo and hidNextNo.
        InitializeVariables(intCurrentNo, intTotalNotice);
    }

    protected void btnAccept_Click(object sender, EventArgs e)
    {
        objResp = new GenericResponse();
        objAddendum = new AddedumNotice();
        try
        {
            // ArrayNo is the 1-based position on screen, so the notice index is ArrayNo - 1; it is
            // 0 only when no notice was bound, and then index 0 is used.
            int intCurrIndex = Convert.ToInt32(ViewState["ArrayNo"]);
            objAddendum.Mode = "A";
            objUser = SessionManager.GetLoggedinUser;
            if (objUser == null)
            {
                if (Request.QueryString["UserId"] != null)
                    strUserID = Request.QueryString["UserId"].Trim();

                if (Request.QueryString["GroupId"] != null)
                    strGroupId = Request.QueryString["GroupId"].Trim();
            }
            else
            {
                strUserID = objUser.UserId;
                strGroupId = objUser.GroupId;
            }
            objAddendum.GroupID = strGroupId;
            objAddendum.UserId = strUserID;

            string strarrNoticeList, strarrNoticeIDList, strarrNoticeTitleList, strarrActionOnRejectedList, strarrShowChkBoxList, strarrChkBoxLabelList, strarrLogOffMessageList;
            strarrNoticeList = Convert.ToString(ViewState["NoticeList"]);
            strarrNoticeIDList = Convert.ToString(ViewState["NoticeIDList"]);
            strarrNoticeTitleList = Convert.ToString(ViewState["NoticeTitleList"]);
            strarrActionOnRejectedList = Convert.ToString(ViewState["ActionOnRejectedList"]);
            strarrShowChkBoxList = Convert.ToString(ViewState["ShowChkBoxList"]);
            strarrChkBoxLabelList = Convert.ToString(ViewState["ChkBoxLabelList"]);
            strarrLogOffMessageList = Convert.ToString(ViewState["LogOffMessageList"]);

            //convert string to arrays
            strNoticeArray = strarrNoticeList.Split('|');
            strNoticeIDArray = strarrNoticeIDList.Split('|');
            strNoticeTitleArray = strarrNoticeTitleList.Split('|');
            strActionOnRejectedListArray = strarrActionOnRejectedList.Split('|');
            strShowChkBoxListArray = strarrShowChkBoxList.Split('|');
            strChkBoxLabelListArray = strarrChkBoxLabelList.Split('|');
            strLogOffMessageListArray = strarrLogOffMessageList.Split('|');

            if (intCurrIndex > 0)
            {
                // For example, ArrayNo 2 with IDs "5|9" selects notice 9; an ID that is not
                // numeric throws and is logged by the catch below.
                objAddendum.NoticeID = Convert.ToInt32(strNoticeIDArray[intCurrIndex - 1]);
            }
            else
            {
                objAddendum.NoticeID = Convert.ToInt32(strNoticeIDArray[intCurrIndex]);
            }
            ViewState["ArrayNo"] = Convert.ToString(intCurrIndex);
            ViewState["NoticeId"] = Convert.ToString(objAddendum.NoticeID);

            // The result message is shown in an alert only when the save fails, and it is encoded
            // first for the JavaScript string.
            objResp = SaveNoticeStatusDetails("A", strUserID, strGroupId, objAddendum.NoticeID, Utility.GetClientIpAddress(Page));
            string strResults = objResp.Messages[0];
            if (!objResp.ResponseStatus)
            {
                ClientScript.RegisterStartupScript(GetType(), "NoticeStatus", "alert('" + HttpUtility.JavaScriptStringEncode(strResults) + "');", true);
            }

            // Rebinding at the same position queries the server again, and BindNoticeWindow limits
            // the position to however many notices remain.
            BindNoticeWindow(intCurrIndex);
        }
        catch (Exception theEx)
        {
            ErrorLog.WriteLog("frmNoticeDisplay.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, theEx);
        }
    }

    /// <summary>
    /// Records an acceptance by running the stp_NoticeStatus stored procedure through the
    /// Enterprise Library Database object; a null scalar result counts as success (message WA3),
    /// and any returned string counts as failure (message WA5).
    /// </summary>
    public GenericResponse SaveNoticeStatusDetails(string Mode, string UserId, string GroupID, int _intNoticeID, string strClientIPAddress)
    {
        GenericResponse _objResp = new GenericResponse();
        Microsoft.Practices.EnterpriseLibrary.Data.Database objDb = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
        FT.Constant.Constants.AddendumNoticeProducts fromProduct = FT.Constant.Constants.AddendumNoticeProducts.WEBADMIN;
        // The product passed to the procedure is MOBILE for mobile requests and WEBADMIN for all
        // others.
        if (IsMobileRequest)
        {
            fromProduct = FT.Constant.Constants.AddendumNoticeProducts.MOBILE;
        }
        // ExecuteScalar with a procedure name and values matches the values to the procedure's
        // parameters in order, so the order of this argument list must match the procedure.
        string strResults = (string)objDb.ExecuteScalar("stp_NoticeStatus", "A", UserId, GroupID, _intNoticeID, strClientIPAddress, string.Empty, 1, fromProduct);

        _objResp.Messages = new List<string>();
        if (strResults == null)
        {
            _objResp.ResponseStatus = true;
            _objResp.Messages.Add(MsgManager.GetMsgCodeValue("WA3"));//Accepted successfully
        }
        else
        {
            _objResp.ResponseStatus = false;
            _objResp.Messages.Add(MsgManager.GetMsgCodeValue("WA5"));//Error occurred while accepting
        }
        return _objResp;
    }

    /// <summary>
    /// The position comes from hidPrevNo and the content from the Prev* ViewState cache;
    /// InitializeVariables wrote both together on the previous request, so they describe the same
    /// notice.
    /// </summary>
    protected void btnPrevious_Click(object sender, EventArgs e)
    {
        try
        {
            ViewState["intPreviousArrayNo"] = hidPrevNo.Value;

            string strTitle = Convert.ToString(ViewState["PrevTitle"]);
            string strNotice = Convert.ToString(ViewState["PrevNotice"]);
            string strActionOnReject = Convert.ToString(ViewState["PrevActionOnReject"]);
            string strShowChkBox = Convert.ToString(ViewState["PrevShowChkBox"]);
            string strChkBoxLabel = Convert.ToString(ViewState["PrevChkBoxLabel"]);
            string strLogOffMessage = Convert.ToString(ViewState["PrevLogOffMessage"]);
            int intCurrIndex = Convert.ToInt32(ViewState["intPreviousArrayNo"]);
            int intTotalNotices = Convert.ToInt32(ViewState["TotalNotices"]);

            ViewState["ArrayNo"] = intCurrIndex;
            // If PrevNoticeID is missing from ViewState, ToString throws, and the error is logged
            // without changing the display.
            BindNoticeTextBox(strTitle, strNotice, intCurrIndex, intTotalNotices, strActionOnReject, strShowChkBox, strChkBoxLabel, strLogOffMessage, ViewState["PrevNoticeID"].ToString());
        }
        catch (Exception theEx)
        {
            ErrorLog.WriteLog("frmNoticeDisplay.aspx", "btnPrevious_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, theEx);
        }
    }

    /// <summary>
    /// Mirrors btnPrevious_Click, using hidNextNo and the Next* values cached by
    /// InitializeVariables.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            ViewState["intNextArrayNo"] = hidNextNo.Value;

            string strTitle = Convert.ToString(ViewState["NextTitle"]);
            string strNotice = Convert.ToString(ViewState["NextNotice"]);
            string strActionOnReject = Convert.ToString(ViewState["NextActionOnReject"]);
            string strShowChkBox = Convert.ToString(ViewState["NextShowChkBox"]);
            string strChkBoxLabel = Convert.ToString(ViewState["NextChkBoxLabel"]);
            string strLogOffMessage = Convert.ToString(ViewState["NextLogOffMessage"]);
            int intTotalNotices = Convert.ToInt32(ViewState["TotalNotices"]);
            int intCurrIndex = Convert.ToInt32(ViewState["intNextArrayNo"]);

            ViewState["ArrayNo"] = intCurrIndex;
            BindNoticeTextBox(strTitle, strNotice, intCurrIndex, intTotalNotices, strActionOnReject, strShowChkBox, strChkBoxLabel, strLogOffMessage, ViewState["NextIDofNotice"].ToString());
        }
        catch (Exception theEx)
        {
            ErrorLog.WriteLog("frmNoticeDisplay.aspx", "btnNext_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, theEx);
        }
    }

    protected void btnReject_Click(object sender, EventArgs e)
    {
        objResp = new GenericResponse();
        objAddendum = new AddedumNotice();

        try
        {
            // The notice is chosen from ArrayNo in the same way as in btnAccept_Click.
            int intCurrIndex = Convert.ToInt32(ViewState["ArrayNo"]);
            objAddendum.Mode = "A";
            objUser = SessionManager.GetLoggedinUser;
            if (objUser == null)
            {
                if (Request.QueryString["UserId"] != null)
                    strUserID = Request.QueryString["UserId"].Trim();

                if (Request.QueryString["GroupId"] != null)
                    strGroupId = Request.QueryString["GroupId"].Trim();
            }
            else
            {
                strUserID = objUser.UserId;
                strGroupId = objUser.GroupId;
            }
            objAddendum.GroupID = strGroupId;
            objAddendum.UserId = strUserID;

            string strarrNoticeList, strarrNoticeIDList, strarrNoticeTitleList, strarrActionOnRejectedList, strarrShowChkBoxList, strarrChkBoxLabelList, strarrLogOffMessageList;
            strarrNoticeList = Convert.ToString(ViewState["NoticeList"]);
            strarrNoticeIDList = Convert.ToString(ViewState["NoticeIDList"]);
            strarrNoticeTitleList = Convert.ToString(ViewState["NoticeTitleList"]);
            strarrActionOnRejectedList = Convert.ToString(ViewState["ActionOnRejectedList"]);
            strarrShowChkBoxList = Convert.ToString(ViewState["ShowChkBoxList"]);
            strarrChkBoxLabelList = Convert.ToString(ViewState["ChkBoxLabelList"]);
            strarrLogOffMessageList = Convert.ToString(ViewState["LogOffMessageList"]);

            //convert string to arrays
            strNoticeArray = strarrNoticeList.Split('|');
            strNoticeIDArray = strarrNoticeIDList.Split('|');
            strNoticeTitleArray = strarrNoticeTitleList.Split('|');
            strActionOnRejectedListArray = strarrActionOnRejectedList.Split('|');
            strShowChkBoxListArray = strarrShowChkBoxList.Split('|');
            strChkBoxLabelListArray = strarrChkBoxLabelList.Split('|');
            strLogOffMessageListArray = strarrLogOffMessageList.Split('|');


            if (intCurrIndex > 0)
            {
                objAddendum.NoticeID = Convert.ToInt32(strNoticeIDArray[intCurrIndex - 1]);
            }
            else
            {
                objAddendum.NoticeID = Convert.ToInt32(strNoticeIDArray[intCurrIndex]);
            }
            ViewState["ArrayNo"] = Convert.ToString(intCurrIndex);
            ViewState["NoticeId"] = Convert.ToString(objAddendum.NoticeID);

            // A rejection with status 0 is saved through the business object when the notice's
            // reject action is "0" or the request is mobile; the client IP comes from the hidden
            // field set in BindNoticeTextBox.
            if (hidAcceptOrReject.Value == "0" || IsMobileRequest)
            {
                //Save rejected notice to db without checking the chk box but without logoff
                AddedumNotice objRejctAddendum = new AddedumNotice();
                objRejctAddendum.UserId = strUserID;
                objRejctAddendum.GroupID = strGroupId;

                objRejctAddendum.NoticeID = objAddendum.NoticeID;
                objRejctAddendum.AcceptOrRejectStatus = 0;
                objRejctAddendum.ClientIPAddress = hidClientIP.Value;
                if (!IsMobileRequest)
                {
                    objRejctAddendum.FromProduct = FT.Constant.Constants.AddendumNoticeProducts.WEBADMIN;
                } else
                {
                    objRejctAddendum.FromProduct = FT.Constant.Constants.AddendumNoticeProducts.MOBILE;
                }
                objRejctAddendum.SaveNoticeStatusDetails();
            }
            // A mobile user rejecting a notice whose reject action is "1" is sent to logout, and
            // the response ends before the rejected list is updated.
            if (IsMobileRequest == true && hidAcceptOrReject.Value == "1"){
                Response.Redirect("../logout.aspx", true);
            }
            // Both branches add the notice ID to the ViewState list, which BindNoticeWindow uses
            // to hide that notice for the rest of this page's postbacks, even when no status was
            // saved above. Inside the if branch, a local variable hides the field of the same
            // name.
            if (ViewState["RejectedNotices"] != null) {
                List<int> lstRejectedNotices = (List<int>)ViewState["RejectedNotices"];
                lstRejectedNotices.Add(objAddendum.NoticeID);

                ViewState["RejectedNotices"] = lstRejectedNotices;
            } else {
                lstRejectedNotices.Add(objAddendum.NoticeID);
                ViewState["RejectedNotices"] = lstRejectedNotices;
            }
            // The rebind keeps the same position number, so the notice that moves into the
            // rejected notice's place is shown next.
            BindNoticeWindow(intCurrIndex);
        }
        catch (Exception theEx)
        {
            ErrorLog.WriteLog("frmNoticeDisplay.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, theEx);
        }
    }
}
