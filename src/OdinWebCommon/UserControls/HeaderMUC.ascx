<%@ Control Language="C#" ClassName="HeaderMUC" %>
<%-- The header of the phone pages, with the control that closes the window. --%>
<script runat="server">
    public void HideClose()
    {
        lnkClose.Visible = false;
    }
</script>
<div class="hdrM row">
    <a id="lnkClose" runat="server" class="flRt" href="javascript:window.close();">Close</a>
</div>
