<%@ Page Language="C#" AutoEventWireup="true" CodeFile="~/Trading/NoticeDisplay.aspx.cs" Inherits="NoticeDisplay" ValidateRequestMode="Disabled" %>
<%@ Register src="~/UserControls/HeaderMUC.ascx" tagname="PopupHeader" tagprefix="ucPopupHeader1" %>
<%@ Register Assembly="FTWebControl" Namespace="FTWebControl" TagPrefix="cc1" %>
<%@ Import Namespace="Constants.SharedPath" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Addendum and Notices</title>
    <meta name="viewport" content="width=device-width; initial-scale=1.0; maximum-scale=1.0;user-scalable=no;" />
    <%=strCSS %>
    <script type="text/javascript" language="javascript" src="<%=FT.BasePage.JSFolder%>NoticeDisplay.js"></script>
</head>
<body>
    <form id="frmNoticeDisplayM" runat="server">
    <input id="hidAcceptOrReject" type="hidden" runat="server" />
    <input id="hidNoticeID" type="hidden" runat="server" />
    <input id="hidLogOffMessage" type="hidden" runat="server" />
    <input id="hidClientIP" type="hidden" runat="server" />
    <input id="hidShowChkbox" type="hidden" runat="server" />
    <div id="wrapper">
        <ucPopupHeader1:PopupHeader id="PopupHeader1" runat="server"/>
         <div class="ttlHdr flLt">
            <div class="pA2">Addendum and Notices</div>
        </div>
        <div class="boxNB stTxt row">
            <cc1:FTWebLabel ID="lblNoticeTitle" runat="server" CssClass="pA2" Text=""></cc1:FTWebLabel>
            <div class="row txtCt">
                <table cellpadding="2" cellspacing="2" class="txtCt" width="95%" border="0">
                    <tr>
                        <td colspan="3">
                            <asp:TextBox ID="txtNoticeDisplay" runat="server" ReadOnly="True" CssClass="txtboxAddendum" TextMode="MultiLine">
                            </asp:TextBox>
                        </td>
                    </tr>
                    <tr>
                        <td colspan="3">
                            <table>
                                <tr>
                                <td class="flLt txtLf">
                                    <input type="checkbox" id="chkNotice" runat="server" />
                                </td>
                                <td class="flLt txtLf">
                                    <label id="lblNoticeTC" runat="server"></label>
                                </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                    <tr>
                        <td>
                            <cc1:FTWebButton ID="btnPrevious" runat="server" Enabled="true" CssClass="btn40 txtbd" Text="<<" Visible="true" OnClick="btnPrevious_Click" />
                        </td>
                        <td>
                            <cc1:FTWebButton ID="btnAccept" runat="server" Text="" CssClass="btn" OnClientClick="javascript:return OnAcceptClickLBS();" OnClick="btnAccept_Click" />
                            <cc1:FTWebButton ID="btnReject" runat="server" Text="" CssClass="btn" OnClientClick="javascript:return OnRejectClickLBS();" OnClick="btnReject_Click" />
                        </td>
                        <td class="txtRt">
                            <cc1:FTWebButton ID="btnNext" runat="server" Enabled="true" CssClass="btn40 txtbd" Text=">>" Visible="true" OnClick="btnNext_Click" />
                        </td>
                    </tr>
                    <tr>
                        <td colspan="3">
                            <cc1:FTWebLabel ID="lblTotalNotice" runat="server" Text="" Visible="false" CssClass="txtbd"></cc1:FTWebLabel>
                        </td>
                    </tr>
                </table>
                <input id="hidPrevNo" type="hidden" runat="server" value="" />
                <input id="hidNextNo" type="hidden" runat="server" value="" />
            </div>
        </div>
    </div>
    </form>
    <% if (bClose) { %><script type="text/javascript">window.close();</script><% } %>
</body>
</html>
