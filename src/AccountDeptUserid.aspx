<%@ Page Language="C#" %>
<%-- Stand-in for the hospital's sign-in page, which is not part of this project. It stores the
     user ID as Session["uname"] and the hospital ID as Session["hhid"] and opens the investigation
     page. No password, no user list. --%>
<script runat="server">
    protected void btnlogin_Click(object sender, EventArgs e)
    {
        Session["uname"] = txtuser.Text;
        Session["hhid"] = txthid.Text;
        Response.Redirect("VC_InvestigationEntry.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in (stand-in)</title></head>
<body>
<form id="form1" runat="server">
    <h1>Sign in (stand-in)</h1>
    <p>User ID: <asp:TextBox ID="txtuser" runat="server" /></p>
    <p>Hospital ID: <asp:TextBox ID="txthid" runat="server" /></p>
    <asp:Button ID="btnlogin" runat="server" Text="Sign in" OnClick="btnlogin_Click" />
</form>
</body>
</html>
